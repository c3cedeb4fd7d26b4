using System;
using Xamarin.Forms;

namespace Common.Mobile.Forms.Controls
{
    /// <summary>
    /// A toolbar entry of a page's menu; MenuPageType names the page whose menu it belongs to.
    /// </summary>
    public class MenuItemControl : ToolbarItem
    {
        [TypeConverter(typeof(TypeTypeConverter))]
        public Type MenuPageType { get; set; }
    }
}
