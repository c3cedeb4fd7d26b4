/*
 * Factory contract that builds a DailyEventModel either from an event id or from a DailyEvent DTO.
 */
using TELRETIA.Portable.DTO.DailyEvent;
using TalroNor.Mobile.Forms.Models;

namespace TalroNor.Mobile.Forms.Factories
{
    public interface IDailyEventModelFactory
    {
        DailyEventModel Create(int dailyEventId);
        DailyEventModel Create(DailyEvent dailyEvent);
    }
}
