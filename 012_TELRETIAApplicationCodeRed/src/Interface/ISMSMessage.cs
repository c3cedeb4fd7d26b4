/*
 * Defines the SMS part of a message and the contract SMSMessage implements. Operations are keyed
 * by the owning MessageID, Create and Update take sender, subject and body, and results appear in
 * Messages.
 */
using System.Collections.Generic;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface ISMSMessageModel
    {
        int MessageID { get; set; }
        string Sender { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string URL { get; set; }
    }

    public interface ISMSMessage<T> where T : class, ISMSMessageModel, new()
    {
        bool Create(int MessageID, string Sender, string Subject, string Body);
        bool Update(int MessageID, string Sender, string Subject, string Body);
        bool Get(int MessageID);
        bool Delete(int MessageID);

        List<T> Messages { get; set; }
    }
}
