using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Helpers
{
    /// <summary>
    /// What this is doing is wrapping the Xamarin.Forms.MessagingCenter static class so we can move it to an instance that we can inject.
    /// Internally this is just passing the calls on to the Xamarin.Forms.MessagingCenter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class XamarinMessagingCenter : IMessagingCenter
    {
        /// <summary>
        /// Sends a message with the specified message name and argument.
        /// </summary>
        /// <typeparam name="TSender">The type of the sender.</typeparam>
        /// <typeparam name="TArgs">The type of the arguments to pass into the callback.</typeparam>
        /// <param name="sender">The instance which will act as the sender of this message.</param>
        /// <param name="message">The message name to send.</param>
        /// <param name="args">The argument to pass into the callback.</param>
        public void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
        {
            // Each method forwards straight to the static Xamarin.Forms MessagingCenter, so
            // subscriptions made through any instance share the same global registry.
            MessagingCenter.Send<TSender, TArgs>(sender, message, args);
        }

        /// <summary>
        /// Sends a message with the specified message name.
        /// </summary>
        /// <typeparam name="TSender">The type of the sender.</typeparam>
        /// <param name="sender">The instance which will act as the sender of this message.</param>
        /// <param name="message">The message name to send.</param>
        public void Send<TSender>(TSender sender, string message) where TSender : class
        {
            MessagingCenter.Send<TSender>(sender, message);
        }

        /// <summary>
        /// Subscribes to a message with the specified message name, callback and argument.
        /// </summary>
        /// <typeparam name="TSender">The type of the sender.</typeparam>
        /// <typeparam name="TArgs">The type of the arguments to pass into the callback.</typeparam>
        /// <param name="subscriber">The instance of the subscriber.</param>
        /// <param name="message">The message name to subscribe to.</param>
        /// <param name="callback">The action to perform when the corresponding message is sent.</param>
        /// <param name="source">The instance of the sender.</param>
        public void Subscribe<TSender, TArgs>(
          object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
        {
            // A non-null source limits the callback to messages sent by that instance.
            MessagingCenter.Subscribe<TSender, TArgs>(subscriber, message, callback, source);
        }

        /// <summary>
        /// Subscribes to a message with the specified message name and callback.
        /// </summary>
        /// <typeparam name="TSender">The type of the sender.</typeparam>
        /// <param name="subscriber">The instance of the subscriber.</param>
        /// <param name="message">The message name to subscribe to.</param>
        /// <param name="callback">The action to perform when the corresponding message is sent.</param>
        /// <param name="source">The instance of the sender.</param>
        public void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
        {
            MessagingCenter.Subscribe<TSender>(subscriber, message, callback, source);
        }

        /// <summary>
        /// Unsubscribes the specified message name.
        /// </summary>
        /// <typeparam name="TSender">The type of the sender.</typeparam>
        /// <typeparam name="TArgs">The type of the arguments to pass into the callback.</typeparam>
        /// <param name="subscriber">The instance of the subscriber.</param>
        /// <param name="message">The message name to unsubscribe to.</param>
        public void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
        {
            // The type arguments must match those used at subscribe time or the subscription is
            // not removed.
            MessagingCenter.Unsubscribe<TSender, TArgs>(subscriber, message);
        }

        /// <summary>
        /// Unsubscribes the specified message name.
        /// </summary>
        /// <typeparam name="TSender">The type of the sender.</typeparam>
        /// <param name="subscriber">The instance of the subscriber.</param>
        /// <param name="message">The message name to unsubscribe to.</param>
        public void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            MessagingCenter.Unsubscribe<TSender>(subscriber, message);
        }
    }
}
