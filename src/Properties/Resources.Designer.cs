namespace ValroZo.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// 强类型资源类，对应 Properties/Resources.resx
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ValroZo.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap icon_user
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_user", Culture); }
        }

        internal static Bitmap icon_sign
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_sign", Culture); }
        }

        internal static Bitmap icon_print_set
        {
            get { return (Bitmap)ResourceManager.GetObject("icon_print_set", Culture); }
        }

        internal static Bitmap shouquan
        {
            get { return (Bitmap)ResourceManager.GetObject("shouquan", Culture); }
        }

        internal static Bitmap enterArrow
        {
            get { return (Bitmap)ResourceManager.GetObject("enterArrow", Culture); }
        }
    }
}
