using System;
using System.Globalization;
using TELRETIA.Common.Enums;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.Converters
{
    /// <summary>
    /// A completed item's stripe is the completed colour; an open one's is orange.
    /// </summary>
    public class IsCompletedStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Application.Current.Resources[value is bool completed && completed ? "IsCompletedStatus" : "MelberelOrangeColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A guard tour's colour from its status id: complete green, incomplete red, in progress or
    /// paused yellow, others (scheduled, unscheduled) gray.
    /// </summary>
    public class StatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
            switch ((GuardTourPatrolStatus)status)
            {
                case GuardTourPatrolStatus.Complete:
                    return Application.Current.Resources["IsCompletedStatus"];
                case GuardTourPatrolStatus.Incomplete:
                    return Application.Current.Resources["MelberelOxideColor"];
                case GuardTourPatrolStatus.InProgress:
                case GuardTourPatrolStatus.Pause:
                    return Application.Current.Resources["MelberelYellowColor"];
                default:
                    return Application.Current.Resources["MelberelGrayColor"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
