/*
 * Factory contract for WatchedPersonModel, built either from a WatchedPerson DTO or from a
 * string-to-string dictionary of subject details.
 */
using iTrak.Mobile.DTO;
using TalroNor.Mobile.Forms.Models.iTrak;
using System.Collections.Generic;

namespace TalroNor.Mobile.Forms.Factories.iTrak
{
    public interface IWatchedListModelFactory
    {
        WatchedPersonModel Create(WatchedPerson watchedPerson);
        WatchedPersonModel Create(IDictionary<string, string> subjectDetails);
    }
}
