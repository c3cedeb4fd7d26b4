namespace Common.Mobile.Forms.Base
{
    /// <summary>
    /// A page's binding context that wants its page's appearing and disappearing (BasePage forwards
    /// them).
    /// </summary>
    public interface IPageLifeCycleEventHandler
    {
        void OnAppearing();

        void OnDisappearing();
    }
}
