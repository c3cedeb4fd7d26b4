/*
 * Email part of a message: settable message ID, sender, subject, body and URL, held through
 * IEmailMessageModel.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class EmailMessageModel : IEmailMessageModel
    {
        public int MessageID { get; set; }
        public string Sender { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string URL { get; set; }
    }
}
