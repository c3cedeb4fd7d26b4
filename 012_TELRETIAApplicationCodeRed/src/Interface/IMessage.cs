/*
 * Defines a message record that can carry voice, email and text parts, and the contract Message
 * implements: create and rename by name, plus get and delete by MessageID, with results in
 * Messages.
 */
using System.Collections.Generic;
using TELRETIA.Application.CodeRed.Models;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IMessageModel
    {
        int MessageID { get; set; }
        string Name { get; set; }
        ITTSMessageModel Voice { get; set; }
        IEmailMessageModel Email { get; set; }
        ISMSMessageModel Text { get; set; }
        string Url { get; set; }
    }

    public interface IMessage<T> where T : class, IMessageModel, new()
    {
        bool Create(string MessageName);
        bool Update(int MessageID, string NewMessageName);
        bool Get(int MessageID);
        bool Delete(int MessageID);

        List<T> Messages { get; set; }
    }
}
