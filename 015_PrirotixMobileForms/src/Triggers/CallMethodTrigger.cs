/*
 * Lets a XAML trigger call a named public parameterless method on the element that fired it. The
 * method is found through reflection, and a missing name is silently ignored.
 */
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace Prirotix.Mobile.Forms.Triggers
{
    [ExcludeFromCodeCoverage]
    public class CallMethodTrigger : TriggerAction<VisualElement>
    {
        public string Method { get; set; }
            
        protected override void Invoke(VisualElement sender)
        {
            var methodInfo = sender.GetType().GetRuntimeMethod(Method, new System.Type[0]);
            if (methodInfo != null && 0 == methodInfo.GetParameters().Length)
                methodInfo.Invoke(sender, null);
        }
    }
}
