using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Common.Mobile.Forms.Base
{
    /// <summary>
    /// A command for a tap: while one run is still going, further taps are ignored, so a double
    /// tap does not start the action twice.
    /// </summary>
    public class TapCommand<T> : ICommand
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private bool _isExecuting;

        public TapCommand(Func<T, Task> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return !_isExecuting && (_canExecute == null || _canExecute(Cast(parameter)));
        }

        public async void Execute(object parameter)
        {
            await ExecuteAsync(Cast(parameter));
        }

        public async Task ExecuteAsync(T parameter)
        {
            if (_isExecuting)
            {
                return;
            }

            _isExecuting = true;
            RaiseCanExecuteChanged();
            try
            {
                await _execute(parameter);
            }
            finally
            {
                _isExecuting = false;
                RaiseCanExecuteChanged();
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private static T Cast(object parameter)
        {
            return parameter is T value ? value : default;
        }
    }

    /// <summary>
    /// A tap command that takes no parameter.
    /// </summary>
    public class TapCommand : TapCommand<object>
    {
        /// <summary>
        /// How long (ms) a list waits after handling a tap before it takes the next, so one tap is
        /// not handled twice.
        /// </summary>
        public static int HardCodedDelay { get; set; } = 500;

        public TapCommand(Func<Task> execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }
}
