using System.Collections.Generic;

namespace TELRETIA.Portable.Blert.DTO
{
    /// <summary>
    /// Provides a Json compatible object to support data requests from mobile clients.
    /// </summary>
    public class EthicsViolationQuestionModel
    {
        /// <summary>
        /// Maps notification rule IDs to their names; it is the reverse link of
        /// BlertAdvancedNotificationModel.EthicsViolationQuestions.
        /// </summary>
        public int ID { get; set; }
        public string Question { get; set; }
        public Dictionary<int, string> BlertAdvancedNotificationRules { get; set; }
        public bool IsInactive { get; set; }
        public int GroupId { get; set; }
    }
}
