/*
 * Product values; 4 and 5 pair iTrak or TalroNor with Prirotix.
 */
using Xamarin.Forms;

namespace Common.Mobile.Core.Interfaces
{
	public enum Product
	{
		None = 0,

		iTrak = 1,

		TalroNor = 2,

		Prirotix = 3,

		iTrak_Prirotix = 4,

		TalroNor_Prirotix = 5
	}
}
