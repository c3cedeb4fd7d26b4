/*
 * Holds the details of an alert button event. The constructor sets every value and nothing can
 * change them afterwards. The nested enum names the kind of press, and Action stays null when no
 * action is given.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class AlertButtonEventArgs : EventArgs
    {
        public enum AlertButtonAction
        {
            Click,
            DoubleClick,
            Hold
        }

        public string ButtonName { get; private set; }

        public string ButtonIdentifier { get; private set; }

        public bool Queued { get; private set; }

        public long TimestampSeconds { get; private set; }

        public bool TestMode { get; private set; }

        public AlertButtonAction? Action { get; private set; } = null;

        public AlertButtonEventArgs(string buttonName, string buttonIdentifier, bool queued = false, long? timestamp = null, AlertButtonAction? action = null, bool testMode = false)
        {
            ButtonName = buttonName;
            ButtonIdentifier = buttonIdentifier;
            Queued = queued;
            this.TestMode = testMode;
            this.Action = action;

            // TimestampSeconds keeps its default of 0 when no timestamp is passed, so readers
            // cannot tell a missing timestamp from an explicit 0.
            if (timestamp.HasValue)
            {
                TimestampSeconds = timestamp.Value;
            }
        }
    }
}
