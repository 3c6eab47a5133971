/*
 * Base class for Excel plug-in apps: subclasses supply Name and Start, and this class holds the
 * settings the host assigns. It also raises a callback when the label changes, turns the GDI+ icon
 * into a WPF image source, and converts 1-based column numbers into Excel column letters.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace ExcelInterFace
{
    public abstract class BaseExcelApp : IExcelApp
    {
        public abstract string Name { get; }

        public abstract void Start(Application excel, Workbook workbook, string user2);
        
        /// <summary>
        /// Null until assigned, so AppLabel falls back to Name; assigning null brings that fallback
        /// back.
        /// </summary>
        private string appLabel;   

        public Action<string> Fun_ChangeAppLabel { get; set; }

        [DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);

        public string AppLabel
        {
            get => appLabel ?? Name;
            set
            {
                appLabel = value;
                // The callback gets the raw value, which may be null even though the getter then
                // reports Name.
                Fun_ChangeAppLabel?.Invoke(value);
            }
        }

        public Bitmap AppIcon { get; set; }

        public bool IsInternal { get; set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; set; }

        public string DataDirectory { get; set; }

        public string User { get; set; }

        public int AppVersion { get; set; }

        public virtual System.Windows.Media.ImageSource AppIconSource
        {
            get
            {
                // Needs AppIcon to be set; each read builds a new image from a fresh GDI bitmap
                // handle.
                IntPtr ptr = AppIcon.GetHbitmap();
                var source = Imaging.CreateBitmapSourceFromHBitmap(ptr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                // GetHbitmap allocates a GDI object that the caller must free; without this call
                // each read leaks one.
                DeleteObject(ptr);
                return source;
            }
        }

        public string UpdateInfo { get; set; }

        public Dictionary<int, string> UpdateInfos { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// Valid for columns 1 to 702 (A to ZZ); a remainder of 0 means Z in the last place, with
        /// the leading letter stepped back one. For example, 26 gives Z, 27 gives AA, 52 (x 0, y 2)
        /// turns B into A and gives AZ, 702 gives ZZ, and anything above 702 throws.
        /// </summary>
        public string GetColumnChar(int column)
        {
            var x = column % 26;
            var y = column / 26;
            if(y == 0 || (y == 1 && x == 0))
            {
                if (y == 1 && x == 0)
                {
                    return 'Z' + "";
                }
                return (char)('A' + x - 1) + "";
            }
            else if (column <= 702)
            {
                var first = (char)('A' + y - 1);
                first = x == 0 ? (char)(first - 1) : first;
                var last = x == 0 ? 'Z' : (char)('A' + x - 1);
                return first + "" + last;
            }
            throw new Exception("列超过索引");
        }

        /// <summary>
        /// Static copy of GetColumnChar with the same steps and range, callable without an
        /// instance.
        /// </summary>
        public static string GetColumnCharString(int column)
        {
            var x = column % 26;
            var y = column / 26;
            if (y == 0 || (y == 1 && x == 0))
            {
                if (y == 1 && x == 0)
                {
                    return 'Z' + "";
                }
                return (char)('A' + x - 1) + "";
            }
            else if (column <= 702)
            {
                var first = (char)('A' + y - 1);
                first = x == 0 ? (char)(first - 1) : first;
                var last = x == 0 ? 'Z' : (char)('A' + x - 1);
                return first + "" + last;
            }
            throw new Exception("列超过索引");
        }
    }
}
