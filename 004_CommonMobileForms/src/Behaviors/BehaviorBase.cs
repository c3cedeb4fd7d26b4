/*
 * Lets a behavior's own bindings resolve against the view it is attached to. On attach it copies
 * the view's binding context and follows later changes to it; on detach it stops following and
 * drops the view.
 */
using System;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Behaviors
{
    /// <summary>
    /// A behavior whose bindings see its view's binding context (Xamarin.Forms does not hand it
    /// down to behaviors).
    /// </summary>
    public class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;

            // A view with no context yet leaves the behavior's context untouched; the change
            // handler below picks it up once it is set.
            if (bindable.BindingContext != null)
            {
                BindingContext = bindable.BindingContext;
            }

            // Subscribing is what keeps the behavior's context in step when the view's context is
            // replaced later.
            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            base.OnDetachingFrom(bindable);
            // Unsubscribing here stops a detached view from pushing further context changes into
            // this behavior.
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // After detach AssociatedObject is null, so the behavior's context becomes null
            // instead of keeping a stale one.
            BindingContext = AssociatedObject?.BindingContext;
        }
    }
}
