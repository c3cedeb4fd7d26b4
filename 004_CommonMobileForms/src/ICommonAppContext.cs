namespace Common.Mobile.Forms
{
    /// <summary>
    /// Registers the app's services for the products in use; MainApplication, 009's BlankPage and
    /// 015's root container call it.
    /// </summary>
    public interface ICommonAppContext
    {
        void Init();

        void InitTalroNor();

        void InitITrak();

        void InitPrirotix();

        void InitFactories();
    }
}
