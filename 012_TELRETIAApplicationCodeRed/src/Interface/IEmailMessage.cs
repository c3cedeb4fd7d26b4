/*
 * Defines the email part of a message and its client contract, shaped like the SMS one: every
 * operation is keyed by the owning MessageID, and results appear in Messages.
 */
using System.Collections.Generic;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface IEmailMessageModel
    {
        int MessageID { get; set; }
        string Sender { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string URL { get; set; }
    }

    public interface IEmailMessage<T> where T : class, IEmailMessageModel, new()
    {
        bool Create(int MessageID, string Sender, string Subject, string Body);
        bool Update(int MessageID, string Sender, string Subject, string Body);
        bool Get(int MessageID);
        bool Delete(int MessageID);

        List<T> Messages { get; set; }
    }
}
