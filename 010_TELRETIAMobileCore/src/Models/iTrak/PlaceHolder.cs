/*
 * An empty class with only an empty public constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace TELRETIA.Mobile.Core.Models.iTrak
{
    [ExcludeFromCodeCoverage]
    public class PlaceHolder
    {
        public PlaceHolder()
        {

        }
    }
}
