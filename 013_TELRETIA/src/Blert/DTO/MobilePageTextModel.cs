/*
 * Carries the help text and default text for one mobile page, tied to an application type, and is
 * marked for data-contract serialization. Every property, Version included, carries [DataMember],
 * so all of them are written when serialized. The constructor sets Version to 1.
 */
using System;
using System.Runtime.Serialization;
using TELRETIA.Dto.Interface;

namespace TELRETIA.Blert.DTO
{
    [Serializable]
    [DataContract]
    public class MobilePageTextModel : IVersionedDto
    {
        public MobilePageTextModel()
        {
            Version = 1;
        }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public DateTime RecordDate { get; set; }
        [DataMember]
        public DateTime RecordDateUTC { get; set; }
        [DataMember]
        public string MobilePage { get; set; }
        [DataMember]
        public string HelpText { get; set; }
        [DataMember]
        public string DefaultText { get; set; }
        [DataMember]
        public int fk_ApplicationType { get; set; }

        /// <summary>
        /// The setter is protected, but a data contract serializer can still fill it when reading.
        /// </summary>
        [DataMember]
        public int Version
        {
            get;
            protected set;
        }    
    }
}
