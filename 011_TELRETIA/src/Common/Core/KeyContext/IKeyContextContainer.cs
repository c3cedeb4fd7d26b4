/*
 * Contract for turning a key-context property into a resolved string. The result can be formatted
 * with extra parameters, or several such formatted strings can be concatenated.
 */
namespace TELRETIA.Common.Core.KeyContext
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    public interface IKeyContextContainer<TKeyContext> where TKeyContext : KeyContextBase
    {
        TKeyContext KeyContext { get; }

        string Resolve(Expression<Func<TKeyContext, object>> expression);

        string Resolve(Expression<Func<TKeyContext, object>> expression, params object[] appendParameters);
        
        string ResolveAndAppend(List<Expression<Func<TKeyContext, Object>>> expressions, params object[] appendParameters);
    }
}
