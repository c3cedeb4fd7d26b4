namespace TELRETIA.Portable.Common.Utilities.Google.Api.Firebase.Resources
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResourceCanonical
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceCanonical()
        {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("TELRETIA.Portable.Common.Utilities.Google.Api.Firebase.Resources.ResourceCanonical", typeof(ResourceCanonical).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string CanonicalGoogleFirebsaseDynamicLinkUrl
        {
            get
            {
                return ResourceManager.GetString("CanonicalGoogleFirebsaseDynamicLinkUrl", resourceCulture);
            }
        }

        public static string CanonicalGoogleUrlShortener
        {
            get
            {
                return ResourceManager.GetString("CanonicalGoogleUrlShortener", resourceCulture);
            }
        }
    }
}
