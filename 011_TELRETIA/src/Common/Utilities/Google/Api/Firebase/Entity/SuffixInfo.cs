/*
 * Suffix part of the request: the enum choice stays out of the JSON and is sent as its upper-cased
 * name in option, which SerializeRequestJson fills in.
 */
using System.Runtime.Serialization;

namespace TELRETIA.Common.Utilities.Google.Api.Firebase.Entity
{
    [DataContract]
    public class SuffixInfo
    {
        #region Fields

        string _option;
        #endregion Fields

        #region Properties
        [IgnoreDataMember]
        public FirebaseSuffixOption FirebaseSuffixOption { get; set; }

        [DataMember(Name = "option")]
        public string Option { get => _option; internal set => _option = value; }
        #endregion Properties

    }
}
