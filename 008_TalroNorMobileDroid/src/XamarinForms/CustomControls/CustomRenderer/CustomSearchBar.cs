using Xamarin.Forms;

namespace XamarinForms.CustomControls.CustomRenderer
{
    /// <summary>
    /// A search bar drawn by CustomSearchBarRenderer, whose search icon and plate are tinted light gray.
    /// </summary>
    public class CustomSearchBar : SearchBar
    {
    }
}
