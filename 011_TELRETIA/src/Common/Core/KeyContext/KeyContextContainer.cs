/*
 * Resolves strings named by key-context properties. A property expression is evaluated against the
 * lazily created KeyContext to get a key, and the property's own name is used if that value is
 * empty. The key is looked up in a ResourceManager built from the context's ResourceType. If that
 * yields nothing, the context's GetValueMethod is tried. The formatting overloads pass the
 * resolved string to String.Format with the caller's parameters, and ResolveAndAppend concatenates
 * one such result per expression. Disposal releases the context and the resource manager.
 */
namespace TELRETIA.Common.Core.KeyContext
{
    using TELRETIA.Common.Core.Resources;
    using TELRETIA.Common.Extensions.Epressions;
    using TELRETIA.Portable.Common.Core.KeyContext;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Resources;
    using System.Text;

    public abstract class KeyContextContainer<TKeyContext> : DisposableCoreBase,
        IKeyContextContainer<TKeyContext> where TKeyContext : KeyContextBase
    {
        private ResourceManager _resourceManager;

        private TKeyContext _keyContext;

        public string ResolveAndAppend(List<Expression<Func<TKeyContext, object>>> expressions, params object[] appendParameters)
        {
            StringBuilder resolveBuilder = new StringBuilder();

            // Parameters are mandatory: a null or empty array throws before any expression is
            // read, even when the list is empty.
            if (appendParameters == null || appendParameters.Length == 0)
            {
                throw new ArgumentException(ResourceExceptions.AppendParametersException);
            }

            foreach (Expression<Func<TKeyContext, object>> expression in expressions)
            {
                // Each resolved string is formatted with the same parameters. For example, "{0}-A"
                // and "{0}-B" with 7 give "7-A7-B". A resolved null makes String.Format throw.
                resolveBuilder.Append(String.Format(this.Resolve(expression), appendParameters));
            }

            return resolveBuilder.ToString();
        }

        public string Resolve(Expression<Func<TKeyContext, object>> expression, params object[] appendParameters)
        {
            if (appendParameters == null || appendParameters.Length == 0)
            {
                throw new ArgumentException(ResourceExceptions.AppendParametersException);
            }

            // Same formatting as ResolveAndAppend, but for a single expression; a null resolved
            // string throws here too.
            return String.Format(this.Resolve(expression), appendParameters);
        }

        public string Resolve(Expression<Func<TKeyContext, object>> expression)
        {
            string ret = null;
            // The property's value on KeyContext is the key. A null or empty value means the
            // property carries no key, so its name is used instead.
            string key = expression.GetPropertyValueAsString<TKeyContext>(this.KeyContext);

            if (String.IsNullOrEmpty(key))
            {
                key = expression.GetPropertyInfo<TKeyContext>().Name;
            }

            // No culture is passed, so the lookup uses the current UI culture.
            ret = this.ResourceManager?.GetString(key);

            if (String.IsNullOrEmpty(ret))
            {
                // The fallback is called for a missing or empty resource; a null GetValueMethod
                // gives null, a null result throws, and an empty result gives null.
                ret = this.KeyContext.GetValueMethod?.Invoke(key).FirstOrDefault();
            }
            
            return ret;
        }

        public TKeyContext KeyContext
        {
            // Created through the shared weak factory on first access and kept until disposal.
            get { return _keyContext ?? (_keyContext = WeakFactory.OnWeak<TKeyContext>()); }
        }

        public virtual IKeyContextCache Cache { get; }

        private ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    // Built once from the context's ResourceType and reused for every lookup.
                    _resourceManager = new ResourceManager(this.KeyContext.ResourceType);
                }

                return _resourceManager;
            }
        }

        #region Disposing

        private bool _disposed;

        protected override void Dispose(bool disposing)
        {
            if ( disposing && !_disposed )
            {
                // The flag is set first so repeated Dispose calls skip the release. The fields are
                // cleared, so any later access recreates them through the getters.
                _disposed = true;
                (_keyContext as DisposableCoreBase)?.Dispose();
                _keyContext = default(TKeyContext);
                _resourceManager = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
