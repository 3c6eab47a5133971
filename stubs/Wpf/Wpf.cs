// Stand-in for the WPF types that the add-in and its library name (PresentationCore and
// PresentationFramework are not on Mono): only those members, so that the WinForms code loads.
// Int32Rect and Rect come from Mono's WindowsBase.
using System;

namespace System.Windows
{
    public static class SystemParameters
    {
        /// <summary>The primary screen's working area.</summary>
        public static Rect WorkArea
        {
            get
            {
                var area = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                return new Rect(area.X, area.Y, area.Width, area.Height);
            }
        }
    }
}

namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public abstract class BitmapSource : ImageSource
    {
    }

    public class BitmapSizeOptions
    {
        public static BitmapSizeOptions FromEmptyOptions() => new BitmapSizeOptions();
    }
}

namespace System.Windows.Interop
{
    public static class Imaging
    {
        /// <summary>Only WPF draws an HBITMAP: here it fails as it would without WPF.</summary>
        public static Media.Imaging.BitmapSource CreateBitmapSourceFromHBitmap(IntPtr bitmap, IntPtr palette, Int32Rect sourceRect, Media.Imaging.BitmapSizeOptions sizeOptions)
        {
            throw new PlatformNotSupportedException("WPF is not available");
        }
    }
}
