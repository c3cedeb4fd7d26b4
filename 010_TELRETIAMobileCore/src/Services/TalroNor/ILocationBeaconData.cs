/*
 * Declares loading of location beacon data and reading beacons and their proximity UUID strings
 * from SQLite.
 */
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models.TalroNor;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public interface ILocationBeaconData : IBaseData
    {
        List<string> GetLocationBeaconProximityUuidsFromSQLite();
        List<MobileLocationBeacon> GetLocationBeaconsFromSQLite();
        Task LoadLocationBeaconData();
    }
}
