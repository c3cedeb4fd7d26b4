// Stand-in for Mono.Android's Android.Content.PM and Android.Content.Res namespaces: manifest flags,
// the package manager and the app's resources. Headless: the launcher activity is the app's activity
// marked MainLauncher; no resource of the system is there but the dialog button texts.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Runtime;

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
        FontScale = 0x40000000,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [Flags]
    public enum ForegroundService
    {
        TypeLocation = 0x8,
        TypeConnectedDevice = 0x10,
    }

    [Register("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
    public partial class PackageManager : Java.Lang.Object
    {
        internal PackageManager()
        {
        }

        /// <summary>
        /// An intent for the app's launcher activity (the one marked MainLauncher in the loaded
        /// assemblies), or null when there is none.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            var launcher = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a =>
                {
                    try
                    {
                        return a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        return e.Types.Where(t => t != null).ToArray();
                    }
                })
                .FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return launcher == null ? null : new Intent(Application.Context, launcher);
        }
    }
}

namespace Android.Content.Res
{
    [Register("android/content/res/ColorStateList", DoNotGenerateAcw = true)]
    public partial class ColorStateList : Java.Lang.Object
    {
        private ColorStateList(Android.Graphics.Color color)
        {
            DefaultColor = color.ToArgb();
        }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(color);
    }

    [Register("android/content/res/Resources", DoNotGenerateAcw = true)]
    public partial class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        /// <summary>
        /// Resource ids are the app's compiled constants; a name looked up at run time is unknown (0).
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => 0;

        public string GetString(int id)
        {
            if (id == Android.Resource.String.Ok)
                return "OK";
            if (id == Android.Resource.String.Cancel)
                return "Cancel";
            return string.Empty;
        }

        public Theme NewTheme() => new Theme();

        [Register("android/content/res/Resources$Theme", DoNotGenerateAcw = true)]
        public partial class Theme : Java.Lang.Object
        {
            internal Theme()
            {
            }

            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray();
        }
    }

    [Register("android/content/res/TypedArray", DoNotGenerateAcw = true)]
    public partial class TypedArray : Java.Lang.Object
    {
        internal TypedArray()
        {
        }

        public void Recycle()
        {
        }
    }
}

namespace Android
{
    public partial class Resource
    {
        public partial class String
        {
            public const int Cancel = 17039360;
            public const int Ok = 17039370;
        }
    }
}
