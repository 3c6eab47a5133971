// Stand-in for Excel and the VSTO runtime that loads the add-in: a window that plays Excel. It creates
// the Application, creates ThisAddIn as VSTO does and raises its Startup, creates each RibbonBase of the
// add-in, draws its tabs, groups and buttons and raises Load; custom task panes dock on its right.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public class ExcelHost : Form
    {
        private readonly TabControl ribbonTabs = new TabControl { Dock = DockStyle.Top, Height = 120 };
        private readonly Panel sheet = new Panel { Dock = DockStyle.Fill, BackColor = System.Drawing.Color.White };

        public Excel.Application Application { get; } = new Excel.Application { ActiveWorkbook = new Excel.Workbook() };
        public AddInBase AddIn { get; private set; }
        public ApplicationFactory Factory { get; } = new ApplicationFactory();

        /// <summary>Usage: ExcelHost.exe [--wps] [add-in.dll]; the add-in defaults to ExcelAddIn1.dll beside it.</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var wps = args.Contains("--wps");
            var addIn = args.FirstOrDefault(a => a != "--wps") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExcelAddIn1.dll");
            System.Windows.Forms.Application.Run(Start(addIn, wps));
        }

        public static ExcelHost Start(string addInPath, bool wps)
        {
            var host = new ExcelHost();
            host.Text = (wps ? "WPS 表格" : "Microsoft Excel") + " - 工作簿1";
            host.Width = 1024;
            host.Height = 700;
            host.Controls.Add(host.sheet);
            host.Controls.Add(host.ribbonTabs);
            var profile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Excel gives this path with a trailing backslash, while Path.Combine here leaves
            // none, so code that appends file names straight to it behaves differently under this
            // stub.
            host.Application.UserLibraryPath = Path.Combine(profile, wps ? @"kingsoft\office6\AddIns" : @"Microsoft\AddIns");
            host.Application.ActiveWindow = new Excel.Window { Hwnd = host.Handle.ToInt32() };
            host.Show();

            var types = Assembly.LoadFrom(addInPath).GetTypes();
            var addInType = types.First(t => typeof(AddInBase).IsAssignableFrom(t));
            host.AddIn = (AddInBase)Activator.CreateInstance(addInType, host.Factory, host.Application);
            host.AddIn.CustomTaskPanes = new CustomTaskPaneCollection(host);
            host.AddIn.OnStartup();

            foreach (var ribbonType in types.Where(t => typeof(RibbonBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var ribbon = (RibbonBase)Activator.CreateInstance(ribbonType);
                host.Draw(ribbon);
                ribbon.OnLoad();
            }
            return host;
        }

        private void Draw(RibbonBase ribbon)
        {
            foreach (var tab in ribbon.Tabs)
            {
                var page = new TabPage(tab.Label);
                var groups = new FlowLayoutPanel { Dock = DockStyle.Fill };
                foreach (var button in tab.Groups.SelectMany(g => g.Items))
                {
                    var drawn = new Button
                    {
                        Text = button.Label,
                        Image = button.ShowImage ? button.Image : null,
                        TextImageRelation = TextImageRelation.ImageAboveText,
                        Size = new System.Drawing.Size(90, 86),
                    };
                    drawn.Click += (s, e) => button.OnClick();
                    groups.Controls.Add(drawn);
                }
                page.Controls.Add(groups);
                ribbonTabs.TabPages.Add(page);
            }
        }

        internal void Dock(Control frame)
        {
            Controls.Add(frame);
            ribbonTabs.SendToBack();
            sheet.BringToFront();
        }
    }
}
