using iTrak.Mobile.DTO;
using TalroNor.Mobile.Forms.Base;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog
{
    /// <summary>
    /// Shows a person the information of a daily log came from: one attached to the log, or a
    /// search result before it is added.
    /// </summary>
    public class DailyLogInfoFromDetailPageModel : ITrakBasePageModel
    {
        private IPerson _person;

        public IPerson Person
        {
            get => _person;
            set
            {
                _person = value;
                RaisePropertyChanged(nameof(Person));
            }
        }

        public void Init(IPerson person)
        {
            Person = person;
        }
    }
}
