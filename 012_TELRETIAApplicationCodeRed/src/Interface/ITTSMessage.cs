/*
 * Defines the text-to-speech part of a message and the contract TTSMessage implements. Requests
 * take Language and Voice as enums, which the client sends as their names, while the model holds
 * both as strings read back from the service.
 */
using System.Collections.Generic;
using TELRETIA.Application.CodeRed.Models;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface ITTSMessageModel
    {
        int MessageID { get; set; }
        string PrimaryMessageText { get; set; }
        string Language { get; set; }
        string Voice { get; set; }
        string URL { get; set; }
    }

    public interface ITTSMessage<T> where T : class, ITTSMessageModel, new()
    {
        bool Create(int MessageID, string PrimaryMessageText, Language Language, Voice Voice);
        bool Update(int MessageID, string PrimaryMessageText, Language Language, Voice Voice);
        bool Get(int MessageID);
        bool Delete(int MessageID);

        List<T> Messages { get; set; }
    }
}
