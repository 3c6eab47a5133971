/*
 * Shows the main framework as a task pane docked on the right of the active Excel window. Ribbon
 * load tries this silently, and the button does it with error messages. AppName caches the
 * framework title after the first successful load and serves as the pane title, so each window's
 * existing pane is found and reshown instead of being recreated.
 */
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    public partial class Ribbon1
    {
        /// <summary>
        /// A logical pane width, scaled by GetWidth before use.
        /// </summary>
        public static int Width => 248;


        /// <summary>
        /// Stays empty until the first successful load. Once set, ShowApp skips loading whenever a
        /// pane already exists for the window.
        /// </summary>
        public static string AppName = string.Empty;
        public static string MainAppName { get; } = "ExcelAppStoreMainWPF.dll";
        public static string MainAppPathDir { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "apps");
        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            ShowApp(false);
        }

        private void button3_Click(object sender, RibbonControlEventArgs e)
        {
            ShowApp(true);
        }


        private void ShowApp(bool showErrorMsg)
        {
            try
            {
                InterfaceExcelMainFramework.IExcelMainFramework mainFramework = null;
                // When AppName is empty, the framework is loaded here to learn its title. The same
                // instance is reused below, so it is not loaded twice.
                if (string.IsNullOrEmpty(AppName))
                {
                    if (!Directory.Exists(MainAppPathDir))
                    {
                        Directory.CreateDirectory(MainAppPathDir);
                    }

                    mainFramework = MainFrameworkManager.GetMainFramework();
                    if (mainFramework == null)
                    {
                        if (showErrorMsg)
                        {
                            MessageBox.Show("找不到小程序主框架");
                        }

                        return;
                    }

                    AppName = mainFramework.FrameworkTitle;
                }

                // Stale panes are dropped before the title lookup so that the lookup does not read
                // a broken pane.
                RemoveOldApp();

                // Matching both the title and the window handle gives each Excel window its own
                // pane.
                var pane = Globals.ThisAddIn.CustomTaskPanes.FirstOrDefault(m => m.Title == AppName && ((Microsoft.Office.Interop.Excel.Window)m.Window).Hwnd == Globals.ThisAddIn.Application.ActiveWindow.Hwnd);
                if (pane != null)
                {
                    if (!pane.Visible)
                    {
                        pane.Visible = true;
                    }

                    return;
                }

                mainFramework = mainFramework ?? MainFrameworkManager.GetMainFramework();

                if (mainFramework == null)
                {
                    if (showErrorMsg)
                    {
                        MessageBox.Show("找不到小程序主框架");
                    }

                    return;
                }

                // The update check runs at most once after a successful server reply. Any
                // downloaded version takes effect on a later load.
                MainFrameworkManager.CheckUpdate(mainFramework.Version);


                mainFramework.Application = Globals.ThisAddIn.Application;
                mainFramework.CustomTaskPanes = Globals.ThisAddIn.CustomTaskPanes;
                var panel = Globals.ThisAddIn.CustomTaskPanes.Add(mainFramework as UserControl, AppName, Globals.ThisAddIn.Application.ActiveWindow);

                panel.DockPosition = Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionRight;
                panel.Width = GetWidth(Width);
                panel.Visible = true;
            }
            catch (Exception ex)
            {
                if (showErrorMsg)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Scales by the ratio of the WinForms working-area width to the WPF work-area width. For
        /// example, if Screen reports 2880 and WPF reports 1920, then 248 × 1.5 = 372. Any error
        /// returns the width unscaled.
        /// </summary>
        public static int GetWidth(int width)
        {
            try
            {
                var screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
                var sysW = System.Windows.SystemParameters.WorkArea.Width;
                return (int)(screenWidth / sysW * width);

            }
            catch (Exception)
            {
                return width;
            }

        }

        /// <summary>
        /// Collects panes whose Title getter throws, then removes them after the loop so that
        /// indices do not shift during iteration.
        /// </summary>
        private void RemoveOldApp()
        {
            List<Microsoft.Office.Tools.CustomTaskPane> notUses = new List<Microsoft.Office.Tools.CustomTaskPane>();
            for (int i = 0; i < Globals.ThisAddIn.CustomTaskPanes.Count; i++)
            {
                try
                {
                    var title = Globals.ThisAddIn.CustomTaskPanes[i].Title;
                }
                catch (Exception ex)
                {

                    notUses.Add(Globals.ThisAddIn.CustomTaskPanes[i]);
                }
            }

            foreach (var item in notUses)
            {
                Globals.ThisAddIn.CustomTaskPanes.Remove(item);
            }
        }

    }
}
