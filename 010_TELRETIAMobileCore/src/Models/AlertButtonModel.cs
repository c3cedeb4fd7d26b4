/*
 * Mutable description of an alert button; ButtonName starts as DEFAULT_BUTTONNAME, so a model
 * built without a name still has one.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models
{
    [ExcludeFromCodeCoverage]
    public class AlertButtonModel
    {
        public AlertButtonModel() { }

        public const string DEFAULT_BUTTONNAME = "Alert Button";

        public string Id { get; set; }

        public string Description { get; set; }

        public string CurrentAction { get; set; }

        public string ButtonName { get; set; } = DEFAULT_BUTTONNAME;
    }
}
