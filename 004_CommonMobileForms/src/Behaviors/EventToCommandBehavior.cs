/*
 * Hooks a view event, chosen by name at run time, to a command. Reflection finds the event on the
 * attached view's type and binds a private handler to it. When the event fires, the handler picks
 * a parameter and runs the command if it can execute. Registration happens both on attach and
 * whenever EventName changes, and each path has to wait for the other.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Behaviors
{
    /// <summary>
    /// Runs a command when the view raises the named event. The parameter is CommandParameter when
    /// set, else the event args passed through EventArgsConverter, else the event args.
    /// </summary>
    public class EventToCommandBehavior : BehaviorBase<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null, propertyChanged: OnEventNameChanged);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty EventArgsConverterProperty =
            BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventToCommandBehavior), null);

        /// <summary>
        /// The same delegate instance must be passed to RemoveEventHandler, so it is kept from
        /// registration.
        /// </summary>
        private Delegate _eventHandler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public IValueConverter EventArgsConverter
        {
            get => (IValueConverter)GetValue(EventArgsConverterProperty);
            set => SetValue(EventArgsConverterProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            DeregisterEvent(EventName);
            base.OnDetachingFrom(bindable);
        }

        private void RegisterEvent(string name)
        {
            // If EventName is set before attach, AssociatedObject is still null here and attach
            // registers it later. If attach comes first with no name, the name change registers
            // it.
            if (string.IsNullOrWhiteSpace(name) || AssociatedObject == null)
            {
                return;
            }

            // An event name the view type does not have fails at once with an exception instead of
            // being ignored.
            var eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name)
                            ?? throw new ArgumentException($"EventToCommandBehavior: can't find the event '{name}'");
            var methodInfo = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // OnEvent takes (object, object), so the delegate can be bound to the event's handler
            // type when its sender and args are reference types.
            _eventHandler = methodInfo.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(AssociatedObject, _eventHandler);
        }

        private void DeregisterEvent(string name)
        {
            // Nothing is removed unless a handler was registered, so a name change before any
            // registration does nothing.
            if (string.IsNullOrWhiteSpace(name) || AssociatedObject == null || _eventHandler == null)
            {
                return;
            }

            // This runs from OnDetachingFrom before base clears AssociatedObject; the reverse
            // order would leave the handler attached.
            AssociatedObject.GetType().GetRuntimeEvent(name)?.RemoveEventHandler(AssociatedObject, _eventHandler);
            _eventHandler = null;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            if (Command == null)
            {
                return;
            }

            object parameter;
            // A set CommandParameter wins over the event args. Example: with CommandParameter "x",
            // an ItemTapped event passes "x", not the args.
            if (CommandParameter != null)
            {
                parameter = CommandParameter;
            }
            else if (EventArgsConverter != null)
            {
                // The converter gets only the event args, with object as the target type and no
                // parameter or culture.
                parameter = EventArgsConverter.Convert(eventArgs, typeof(object), null, null);
            }
            else
            {
                parameter = eventArgs;
            }

            if (Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }

        /// <summary>
        /// The old event is unhooked before the new one is hooked, so at most one handler is live.
        /// </summary>
        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventToCommandBehavior)bindable;
            behavior.DeregisterEvent((string)oldValue);
            behavior.RegisterEvent((string)newValue);
        }
    }
}
