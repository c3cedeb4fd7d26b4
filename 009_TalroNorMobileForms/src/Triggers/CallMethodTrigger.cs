using System;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Triggers
{
    /// <summary>
    /// A trigger action that calls the named parameterless method of the element it is set on,
    /// such as an entry's Focus or a media image's Refresh.
    /// </summary>
    public class CallMethodTrigger : TriggerAction<VisualElement>
    {
        public string Method { get; set; }

        protected override void Invoke(VisualElement sender)
        {
            sender.GetType().GetMethod(Method, Type.EmptyTypes)?.Invoke(sender, null);
        }
    }
}
