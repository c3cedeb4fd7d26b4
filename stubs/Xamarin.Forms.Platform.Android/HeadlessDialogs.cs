// Stand-in for the Android backend's alert, action-sheet and prompt dialogs. Xamarin.Forms raises them
// through MessagingCenter (Page.AlertSignalName, ActionSheetSignalName, PromptSignalName); headless there
// is no one to tap a button, so each waits until a test's or a driver's own call answers it. An answer
// given before its dialog shows waits for it. Dialogs and answers of one kind pair up in order; the
// answer is handed back on the main looper.
using System;
using System.Collections.Generic;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class HeadlessDialogs
    {
        private static readonly object Gate = new object();
        private static readonly Kind<AlertArguments, bool> Alerts = new Kind<AlertArguments, bool>((a, v) => a.SetResult(v));
        private static readonly Kind<ActionSheetArguments, string> ActionSheets = new Kind<ActionSheetArguments, string>((a, v) => a.SetResult(v));
        private static readonly Kind<PromptArguments, string> Prompts = new Kind<PromptArguments, string>((a, v) => a.SetResult(v));
        private static readonly Handler Main = new Handler(Looper.MainLooper);
        private static bool _listening;

        /// <summary>
        /// Raised with the AlertArguments, ActionSheetArguments or PromptArguments of each dialog shown.
        /// </summary>
        public static event Action<object> Shown;

        /// <summary>
        /// The dialogs shown and not answered yet, oldest first.
        /// </summary>
        public static IReadOnlyList<object> Waiting
        {
            get
            {
                lock (Gate)
                {
                    var waiting = new List<object>();
                    waiting.AddRange(Alerts.Dialogs);
                    waiting.AddRange(ActionSheets.Dialogs);
                    waiting.AddRange(Prompts.Dialogs);
                    return waiting;
                }
            }
        }

        /// <summary>
        /// Taps the accept button (true) or the cancel button (false) of the next alert.
        /// </summary>
        public static void AnswerAlert(bool accept) => Answer(Alerts, accept);

        /// <summary>
        /// Taps the button with this text (a choice, cancel or destruction) on the next action sheet.
        /// </summary>
        public static void AnswerActionSheet(string button) => Answer(ActionSheets, button);

        /// <summary>
        /// Types the text and taps accept (or taps cancel, for null) on the next prompt.
        /// </summary>
        public static void AnswerPrompt(string text) => Answer(Prompts, text);

        internal static void Listen()
        {
            if (_listening)
                return;
            _listening = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(Gate, Page.AlertSignalName, (page, args) => Show(Alerts, args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Gate, Page.ActionSheetSignalName, (page, args) => Show(ActionSheets, args));
            MessagingCenter.Subscribe<Page, PromptArguments>(Gate, Page.PromptSignalName, (page, args) => Show(Prompts, args));
        }

        private static void Show<TDialog, TAnswer>(Kind<TDialog, TAnswer> kind, TDialog dialog)
        {
            lock (Gate)
                kind.Dialogs.Enqueue(dialog);
            Shown?.Invoke(dialog);
            Pair(kind);
        }

        private static void Answer<TDialog, TAnswer>(Kind<TDialog, TAnswer> kind, TAnswer answer)
        {
            lock (Gate)
                kind.Answers.Enqueue(answer);
            Pair(kind);
        }

        private static void Pair<TDialog, TAnswer>(Kind<TDialog, TAnswer> kind)
        {
            lock (Gate)
            {
                while (kind.Dialogs.Count > 0 && kind.Answers.Count > 0)
                {
                    var dialog = kind.Dialogs.Dequeue();
                    var answer = kind.Answers.Dequeue();
                    Main.Post(() => kind.SetResult(dialog, answer));
                }
            }
        }

        private sealed class Kind<TDialog, TAnswer>
        {
            public Kind(Action<TDialog, TAnswer> setResult)
            {
                SetResult = setResult;
            }

            public Queue<TDialog> Dialogs { get; } = new Queue<TDialog>();

            public Queue<TAnswer> Answers { get; } = new Queue<TAnswer>();

            public Action<TDialog, TAnswer> SetResult { get; }
        }
    }
}
