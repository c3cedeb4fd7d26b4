/*
 * Describes one notification rule: whether it goes out by email, text or both, its priority,
 * subject, body, link flag and the targets it applies to. Each target set is a dictionary keyed by
 * integer ID with a string value. No collection is created here, so each one stays null until it
 * is assigned.
 */
using TELRETIA.Blert.Enum;
using System.Collections.Generic;

namespace TELRETIA.Portable.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class BlertAdvancedNotificationModel
    {
        public int ID { get; set; }
        public bool IsInactive { get; set; }
        public bool IsEmailNotification { get; set; }
        public bool IsTextNotification { get; set; }
        public int EmailPriority { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool ShouldIncludeLink { get; set; }
        public int GroupId { get; set; }
        /// <summary>
        /// Dictionary keys are unique, so the same ID cannot appear twice within one target set.
        /// </summary>
        public Dictionary<int, string> Emails { get; set; }
        public Dictionary<int, string> PhoneNumbers { get; set; }
        public List<NotificationAction> Actions { get; set; }
        public Dictionary<int, string> SecurityCategories { get; set; }
        public Dictionary<int, string> DistributionLists { get; set; }
        public Dictionary<int, string> EthicsViolationQuestions { get; set; }
    }
}
