/*
 * Hands out four battery bitmaps by name from the assembly's resources; each property read calls
 * GetObject again, and a missing name gives null.
 */
namespace ZenbeNia.Device.Example.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 电池图片资源 (Resources.resx)
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Built from the type, so the resource base name is this class's full name; every getter
        /// shares it.
        /// </summary>
        private static ResourceManager resourceMan = new ResourceManager(typeof(Resources));

        internal static Bitmap Batteries1
        {
            get { return (Bitmap)resourceMan.GetObject("Batteries1"); }
        }

        internal static Bitmap Batteries2
        {
            get { return (Bitmap)resourceMan.GetObject("Batteries2"); }
        }

        internal static Bitmap Batteries3
        {
            get { return (Bitmap)resourceMan.GetObject("Batteries3"); }
        }

        internal static Bitmap Batteries4
        {
            get { return (Bitmap)resourceMan.GetObject("Batteries4"); }
        }
    }
}
