using System.Collections.Generic;
using TELRETIA.Dto;

namespace TalroNor.Mobile.Forms.Models
{
    /// <summary>
    /// A contact of a dispatch call with the cautions and trespasses of its entity and master name.
    /// </summary>
    public class DispatchContactModel
    {
        public int fk_DispatchCallId { get; set; }

        public string ContactType { get; set; }

        public string ContactPhoneNumber { get; set; }

        public string ContactName { get; set; }

        public int fk_EntityId { get; set; }

        public List<MasterEntityUseCaution> MasterUseCautions { get; set; }

        public List<EntityUseCaution> EntityUseCautions { get; set; }

        public List<EntityTrespass> Trespasses { get; set; }
    }
}
