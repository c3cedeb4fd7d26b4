namespace TalroNor.Mobile.Droid
{
    /// <summary>
    /// The ids of the app's own resources under Resources/ (drawables, the tab bar's id and the
    /// layouts), beside the generated ones in Resource.Designer.cs.
    /// </summary>
    public partial class Resource
    {
        public partial class Drawable
        {
            // aapt resource value: 0x7f080000
            public const int icon = 2131230720;

            // aapt resource value: 0x7f080001
            public const int icon_notification = 2131230721;

            // aapt resource value: 0x7f080002
            public const int melberel_notification_icon = 2131230722;

            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }
        }

        public partial class Id
        {
            // aapt resource value: 0x7f0a0000
            public const int sliding_tabs = 2131361792;

            // aapt resource value: 0x7f0a0001
            public const int toolbar = 2131361793;

            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }
        }

        public partial class Layout
        {
            // aapt resource value: 0x7f0d0000
            public const int Tabbar = 2131558400;

            // aapt resource value: 0x7f0d0001
            public const int Toolbar = 2131558401;

            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }
        }
    }
}
