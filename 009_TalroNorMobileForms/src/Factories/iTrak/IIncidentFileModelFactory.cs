/*
 * Factory contract for incident file models: the file from its DTO, plus narrative and participant
 * models. Narratives take a property guid, and both take an optional department guid.
 */
using iTrak.Mobile.DTO.IncidentFile;
using TalroNor.Mobile.Forms.Models.iTrak;
using System;

namespace TalroNor.Mobile.Forms.Factories.iTrak
{
    public interface IIncidentFileModelFactory
    {
        IncidentFileModel Create(IncidentFile incidentFile);
        IncidentFileNarrativeModel CreateNarrative(IncidentFileNarrative narrative, Guid propertyGuid, Guid? departmentGuid);
        IncidentFileParticipantModel CreateParticipant(IncidentFileParticipant incidentFileParticipant, Guid? departmentGuid);
    }
}
