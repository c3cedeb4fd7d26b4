// Stand-in for the Acr.UserDialogs package, which is not served: only the toasts and alerts that
// 003's ToastService calls, written from those calls. Headless: a toast is kept in Toasts; an alert
// stays open until a test's or a driver's own call answers it with AnswerAlert.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum ToastPosition
    {
        Top
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; }
        public TimeSpan Duration { get; private set; }
        public Color? BackgroundColor { get; private set; }
        public Color? MessageTextColor { get; private set; }
        public ToastPosition Position { get; private set; }

        public ToastConfig SetDuration(int milliseconds)
        {
            Duration = TimeSpan.FromMilliseconds(milliseconds);
            return this;
        }

        public ToastConfig SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
            return this;
        }

        public ToastConfig SetMessageTextColor(Color color)
        {
            MessageTextColor = color;
            return this;
        }

        public ToastConfig SetPosition(ToastPosition position)
        {
            Position = position;
            return this;
        }
    }

    public class AlertConfig
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string OkText { get; set; }
        public Action OnAction { get; set; }

        public AlertConfig SetAction(Action action)
        {
            OnAction = action;
            return this;
        }
    }

    public interface IUserDialogs
    {
        void Toast(ToastConfig config);
        void Alert(AlertConfig config);
        Task AlertAsync(AlertConfig config);
    }

    public static partial class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogsImpl();
    }

    /// <summary>
    /// Headless dialogs: toasts are recorded, alerts wait in order of showing until answered.
    /// </summary>
    public class UserDialogsImpl : IUserDialogs
    {
        readonly object _lock = new object();
        readonly List<ToastConfig> _toasts = new List<ToastConfig>();
        readonly Queue<(AlertConfig Config, TaskCompletionSource<bool> Closed)> _alerts = new Queue<(AlertConfig, TaskCompletionSource<bool>)>();

        public IReadOnlyList<ToastConfig> Toasts
        {
            get { lock (_lock) return _toasts.ToArray(); }
        }

        public IReadOnlyList<AlertConfig> OpenAlerts
        {
            get { lock (_lock) return Array.ConvertAll(_alerts.ToArray(), a => a.Config); }
        }

        public void Toast(ToastConfig config)
        {
            lock (_lock) _toasts.Add(config);
        }

        public void Alert(AlertConfig config) => AlertAsync(config);

        public Task AlertAsync(AlertConfig config)
        {
            var closed = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (_lock) _alerts.Enqueue((config, closed));
            return closed.Task;
        }

        /// <summary>
        /// Taps Ok on the oldest open alert: its action runs and its AlertAsync completes. Returns
        /// that alert, or null when none is open.
        /// </summary>
        public AlertConfig AnswerAlert()
        {
            (AlertConfig Config, TaskCompletionSource<bool> Closed) alert;
            lock (_lock)
            {
                if (_alerts.Count == 0)
                {
                    return null;
                }

                alert = _alerts.Dequeue();
            }

            alert.Config.OnAction?.Invoke();
            alert.Closed.SetResult(true);
            return alert.Config;
        }
    }
}
