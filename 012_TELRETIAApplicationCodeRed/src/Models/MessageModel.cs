/*
 * Message record joining a voice, an email and a text part, each held through its interface, plus
 * ID, name and URL.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class MessageModel : IMessageModel
    {
        public int MessageID { get; set; }
        public string Name { get; set; }
        public ITTSMessageModel Voice { get; set; }
        public IEmailMessageModel Email { get; set; }
        public ISMSMessageModel Text { get; set; }
        public string Url { get; set; }
    }
}
