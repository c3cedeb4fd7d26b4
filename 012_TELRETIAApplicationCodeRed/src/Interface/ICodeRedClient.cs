/*
 * Groups one client per resource of the service, each bound to its concrete model class from
 * Models, so a caller reaches audiences, contacts, messages and scenarios through one object.
 */
using TELRETIA.Application.CodeRed.Models;

namespace TELRETIA.Application.CodeRed.Interface
{
    public interface ICodeRedClient
    {
        IAudience<AudienceModel> Audience { get; set; }
        IAudienceCircle<AudienceCircleModel> AudienceCircle { get; set; }
        IContact<ContactModel> Contact { get; set; }
        IEmailMessage<EmailMessageModel> EmailMessage { get; set; }
        IMessage<MessageModel> Message { get; set; }
        IScenario<ScenarioModel> Scenario { get; set; }
        ISMSMessage<SMSMessageModel> SmsMessage { get; set; }
        ITTSMessage<TTSMessageModel> TtsMessage { get; set; }
    }
}
