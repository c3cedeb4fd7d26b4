/*
 * Holds one alert raised from a mobile device: where and when it was raised, its link to a
 * dispatch call, its status and category, who claimed and completed it, its chat session and a
 * list of geolocation points. The constructor sets Version to 1 and starts the geolocation list
 * empty, so a fresh instance never exposes a null list unless a caller assigns one. Version has a
 * protected setter, so only this class or a subclass can change it.
 */
using System;
using System.Collections.Generic;
using TELRETIA.Dto;
using TELRETIA.Dto.Interface;
using TELRETIA.Portable.Blert.DTO;
using TELRETIA.Portable.DTO;

namespace TELRETIA.Blert.DTO
{
    public class MobileAlertModel : IVersionedDto
    {
        public MobileAlertModel()
        {
            Version = 1;
            MobileAlertGeolocationModels = new List<MobileAlertGeolocationModel>();
        }

        public int ID { get; set; }
        public bool IsInactive { get; set; }

        public string DeviceID { get; set; }
        public string InitialAlertDescription { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int? Elevation { get; set; }
        public int? Accuracy { get; set; }
        /// <summary>
        /// Local and UTC times are kept as separate properties, and nothing here keeps the two in
        /// step.
        /// </summary>
        public DateTime RecordDate { get; set; }
        public DateTime RecordDateUTC { get; set; }

        /// <summary>
        /// The dispatch link is nullable, so an alert may have no dispatch call.
        /// DispatchCall_IsCompleted is a plain bool and reads false when no call is linked.
        /// </summary>
        public int? DispatchCallID { get; set; }
        public int? DispatchCall_GroupID { get; set; }
        public bool DispatchCall_IsCompleted { get; set; }
        public string DispatchNumber { get; set; }

        public DictionaryModel SecurityCategory { get; set; }
        public DictionaryModel MobileAlertStatus { get; set; }
        /// <summary>
        /// These dates stay null until a caller sets them; the class never fills them itself.
        /// </summary>
        public DateTime? ClaimedDate { get; set; }
        public DateTime? ClaimedDateUTC { get; set; }
        public DateTime? CompletedDate { get; set; }
        public DateTime? CompletedDateUTC { get; set; }
        public SignalRChatSessionModel SignalRSession { get; set; }
        /// <summary>
        /// The class only holds this byte array and never reads or compares it.
        /// </summary>
        public byte[] RowVersion { get; set; }
        public Guid? ReportId { get; set; }
        public User ClaimedByUser { get; set; }
        public string ClaimedByUserDisplayName { get; set; }
        public User CompletedByUser { get; set; }
        public string CompletedByUserDisplayName { get; set; }
        /// <summary>
        /// This property is a non-nullable int and reads 0 when unset, while the silent alert id
        /// beside it is nullable and reads null.
        /// </summary>
        public int StartedFromMobileAlertId { get; set; }
        public int? StartedFromSilentAlertId { get; set; }
        /// <summary>
        /// When an alert is claimed, we try to remember the id of the last blert that was present in the chat session before the Claim event came in.
        /// This is used to rehydrate messages back to when the operator claimed the alert in their web browser
        /// </summary>
        public int LastBlertMessageIdBeforeClaim { get; set; }

        public int Version
        {
            get;
            protected set;
        }
        public string IDNumber { get; set; }
        public bool IsAnonymousChat { get; set; }
        public List<MobileAlertGeolocationModel> MobileAlertGeolocationModels { get; set; }


        public GroupModel Group { get; set; }

        public bool HasProfile { get; set; }

        public bool IsSilentAlert { get; set; }

        public BeaconIdentificationModel BeaconIdentification { get; set; }

    }
}
