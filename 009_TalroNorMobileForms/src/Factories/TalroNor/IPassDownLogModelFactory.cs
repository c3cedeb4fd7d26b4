/*
 * Factory contract that builds a PassDownLogModel from a PassDownLog DTO.
 */
using TELRETIA.Portable.DTO.PassDownLog;
using TalroNor.Mobile.Forms.Models.TalroNor;

namespace TalroNor.Mobile.Forms.Factories.TalroNor
{
    public interface IPassDownLogModelFactory
    {
        PassDownLogModel Create(PassDownLog passDownLog);
    }
}
