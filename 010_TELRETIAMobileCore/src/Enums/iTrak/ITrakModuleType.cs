/*
 * Module kinds numbered from 1, so no member has the default value 0.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Enums.iTrak
{
    public enum ITrakModuleType
    {
        DailyLog = 1,
        IncidentFile = 2,
        IncidentFileNarrative = 3,
        Personnel = 4,
        Contact = 5,
        Subject = 6
    }
}
