/*
 * Voice part of a message, held by MessageModel.Voice: primary message text, language and voice
 * strings, message ID and URL.
 */
using TELRETIA.Application.CodeRed.Interface;

namespace TELRETIA.Application.CodeRed.Models
{
    public class TTSMessageModel : ITTSMessageModel
    {
        public int MessageID { get; set; }
        public string PrimaryMessageText { get; set; }
        public string Language { get; set; }
        public string Voice { get; set; }
        public string URL { get; set; }
    }
}
