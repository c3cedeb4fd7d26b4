/*
 * One entry of the reply's warning list, a code and a message mapped by their JSON names; fields
 * missing from the reply stay null.
 */
using System.Runtime.Serialization;

namespace TELRETIA.Common.Utilities.Google.Api.Firebase.Entity
{
    [DataContract]
    public class WarningInfo
    {
        #region Fields

        string _warningCode;
        string _warningMessage;

        #endregion Fields

        #region Properties

        [DataMember(Name = "warningCode")]
        public string WarningCode { get => _warningCode; set => _warningCode = value; }
        [DataMember(Name = "warningMessage")]
        public string WarningMessage { get => _warningMessage; set => _warningMessage = value; }
        #endregion Properties

    }
}
