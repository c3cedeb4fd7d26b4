/*
 * Factory contract that builds a DailyLogModel from any IDailyLog.
 */
using TalroNor.Mobile.Forms.Models.iTrak;
using iTrak.Mobile.DTO.DailyLog;

namespace TalroNor.Mobile.Forms.Factories.iTrak
{
    public interface IDailyLogModelFactory
    {
        DailyLogModel Create(IDailyLog dailyLog);
    }
}
