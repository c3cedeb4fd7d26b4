/*
 * Response model that DataContractJsonSerializer fills from the shortener reply: the short link, a
 * preview link and a list of warnings, each mapped from the JSON name in its DataMember attribute.
 * Members absent from the reply stay null.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace TELRETIA.Common.Utilities.Google.Api.Firebase.Entity
{
    [DataContract]
    public class UrlShortenerInfo
    {
        #region Fields

        string _shortLink;
        string _previewLink;

        List<WarningInfo> _warning;

        #endregion Fields

        #region Properties


        [DataMember(Name = "shortLink")]
        public string ShortLink { get => _shortLink; set => _shortLink = value; }

        [DataMember(Name = "warning")]
        public List<WarningInfo> Warning { get => _warning; set => _warning = value; }

        [DataMember(Name = "previewLink")]
        public string PreviewLink { get => _previewLink; set => _previewLink = value; }
        #endregion Properties
    }
}
