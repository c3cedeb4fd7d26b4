/*
 * JSON request body: only longDynamicLink and suffix are serialized, and LongUrl carries the
 * caller's address in but stays out of the JSON.
 */
using System.Runtime.Serialization;

namespace TELRETIA.Common.Utilities.Google.Api.Firebase.Entity
{
    [DataContract]
    public class FirebaseRequestInfo
    {
        #region Fields

        string _longDynamicLink;
        SuffixInfo _suffix;
        #endregion Fields

        #region Properties

        [DataMember(Name = "longDynamicLink")]
        public string LongDynamicLink { get => _longDynamicLink; internal set => _longDynamicLink = value; }
        [DataMember(Name = "suffix")]
        public SuffixInfo Suffix { get => _suffix; set => _suffix = value; }

        [IgnoreDataMember]
        public string LongUrl { get; set; }


        #endregion Properties
    }
}
