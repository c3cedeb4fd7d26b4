/*
 * Builds WatchedPersonModel instances either from a WatchedPerson DTO or from a string dictionary
 * of subject fields, and adds image and thumbnail URLs under the configured iTrak base URL. The
 * settings are loaded once in the constructor, and both Create overloads then read ITrakUrl from
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common.Mobile.Core.Interfaces;
using iTrak.Mobile.DTO;
using TalroNor.Mobile.Forms.Models.iTrak;

namespace TalroNor.Mobile.Forms.Factories.iTrak
{
    public class WatchedListModelFactory: IWatchedListModelFactory
    {
        private readonly IApplicationSettings _applicationSettings;

        public WatchedListModelFactory(IApplicationSettings applicationSettings)
        {
            _applicationSettings = applicationSettings;
            // Load is called only here, so every later Create uses the settings as loaded at
            // construction.
            _applicationSettings.Load();
        }
        /// <summary>
        /// Copies the DTO field by field. FullName joins the three names with single spaces, so an
        /// empty middle name leaves two spaces, as in "Ann  Lee".
        /// </summary>
        public WatchedPersonModel Create(WatchedPerson watchedPerson)
        {
            var watchedPersonModel = new WatchedPersonModel
            {
                PersonGuid = watchedPerson.PersonGuid,
                PersonId = watchedPerson.PersonId,
                FirstName = watchedPerson.FirstName,
                MiddleName = watchedPerson.MiddleName,
                LastName = watchedPerson.LastName,
                PersonType = watchedPerson.PersonType,
                Property = watchedPerson.Property,
                PropertyGUID = watchedPerson.PropertyGUID,
                BestMediaGUID = watchedPerson.BestMediaGUID,
                WatchStartDate = watchedPerson.WatchStartDate,
                DateOfBirth = watchedPerson.DateOfBirth,
                ImageUrl = MediaUrl(_applicationSettings.ITrakUrl, watchedPerson.BestMediaGUID.ToString()),
                ThumbnailUrl = MediaThumbnailUrl(_applicationSettings.ITrakUrl, watchedPerson.BestMediaGUID.ToString()),
                FullName = watchedPerson.FirstName + " " + watchedPerson.MiddleName + " " + watchedPerson.LastName,
                Gender = watchedPerson.Gender,
                Race = watchedPerson.Race
            };

            return watchedPersonModel;
        }

        /// <summary>
        /// A key that is missing leaves its variable null, and string concatenation treats null as
        /// empty in FullName.
        /// </summary>
        public WatchedPersonModel Create(IDictionary<string, string> subjectDetails)
        {
            subjectDetails.TryGetValue("subjectId", out var personId);
            subjectDetails.TryGetValue("subjectFirstName", out var subjectFirstName);
            subjectDetails.TryGetValue("subjectMiddleName", out var subjectMiddleName);
            subjectDetails.TryGetValue("subjectLastName", out var subjectLastName);
            subjectDetails.TryGetValue("subjectAction", out var subjectAction);
            subjectDetails.TryGetValue("subjectGender", out var subjectGender);
            subjectDetails.TryGetValue("subjectRace", out var subjectRace);

            var model = new WatchedPersonModel
            {
                PersonId = personId,
                FirstName = subjectFirstName,
                MiddleName = subjectMiddleName,
                LastName = subjectLastName,
                Action = subjectAction,
                FullName = subjectFirstName + " " + subjectMiddleName + " " + subjectLastName,
                Gender = subjectGender,
                Race = subjectRace                
            };

            // PersonId keeps the raw string, while PersonGuid is set only when that string parses
            // as a Guid.
            if (Guid.TryParse(personId, out var subjectId))
            {
                model.PersonGuid = subjectId;
            }

            // The invariant "d" pattern is MM/dd/yyyy; text in any other shape leaves DateOfBirth
            // unset without an error.
            if (subjectDetails.TryGetValue("subjectDoB", out var subjectDoB)
                && DateTime.TryParseExact(subjectDoB, "d", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var subjectDateOfBirth))
            {
                model.DateOfBirth = subjectDateOfBirth;
            }

            // The invariant "G" pattern is MM/dd/yyyy HH:mm:ss, and it must match exactly for
            // WatchStartDate to be set.
            if (subjectDetails.TryGetValue("subjectDateAdded", out var subjectDateAdded)
                && DateTime.TryParseExact(subjectDateAdded, "G", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var subjectWatchStartDate))
            {
                model.WatchStartDate = subjectWatchStartDate;
            }

            // Here the media URLs are built only when the media id parses, whereas the DTO
            // overload always builds them.
            if (subjectDetails.TryGetValue("subjectBestMediaId", out var subjectBestMediaId)
                && Guid.TryParse(subjectBestMediaId, out var watchedPersonMediaGuid))
            {
                model.BestMediaGUID = watchedPersonMediaGuid;
                model.ImageUrl = MediaUrl(_applicationSettings.ITrakUrl, watchedPersonMediaGuid.ToString());
                model.ThumbnailUrl = MediaThumbnailUrl(_applicationSettings.ITrakUrl, watchedPersonMediaGuid.ToString());
            }

            return model;
        }

        /// <summary>
        /// The base URL is concatenated as it is, so a trailing slash on it produces a double slash
        /// in the path.
        /// </summary>
        private string MediaUrl(string baseUrl, string imageGuid)
        {
            return $"{baseUrl}/api/v1/Media/Person?imageGuid={imageGuid}";
        }
        private string MediaThumbnailUrl(string baseUrl, string imageGuid)
        {
            return $"{baseUrl}/api/v1/Media/PersonThumbnail?imageGuid={imageGuid}";
        }
    }
}
