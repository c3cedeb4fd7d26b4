/*
 * Carries an HTML email: a list of recipients, a subject, and the body as HTML text.
 */
using System.Collections.Generic;

namespace TELRETIA.Dto
{
    public class HtmlEmail
    {
        public List<string> recipientList { get; set; }
        public string emailBodyHtml { get; set; }
        public string emailSubject { get; set; }
    }
}
