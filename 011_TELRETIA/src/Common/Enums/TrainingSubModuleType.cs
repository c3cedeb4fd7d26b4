/*
 * Numbers the four training sub-modules from 1 to 4.
 */
namespace TELRETIA.Common.Enums
{
    public enum TrainingSubModuleType
    {
        NewTraining = 1,
        BrowseTraining = 2,
        PrintTraining = 3,
        TrainingReadOrEdit =4
    }
}
