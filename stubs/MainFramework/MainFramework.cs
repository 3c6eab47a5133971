// Stand-in for the separate WPF product ExcelAppStoreMainWPF.dll (the store's main framework).
using System.Windows.Forms;
using InterfaceExcelMainFramework;
using Application = Microsoft.Office.Interop.Excel.Application;
using Microsoft.Office.Tools;

namespace ExcelAppStoreMainWPF
{
    public class MainFrameworkControl : UserControl, IExcelMainFramework
    {
        public string FrameworkTitle => "小程序主框架";
        public int Version => GetType().Assembly.GetName().Version.Major;
        public Application Application { get; set; }
        public CustomTaskPaneCollection CustomTaskPanes { get; set; }

        public MainFrameworkControl()
        {
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = $"{FrameworkTitle} v{Version}" });
        }
    }
}
