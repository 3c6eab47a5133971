/*
 * Loads add-in apps from assemblies in a fixed local folder, shows them as buttons in a panel, and
 * allows an app to start only after a stored login passes checks. The constructor detects whether
 * the host is Excel or WPS, makes sure the folders and a JSON config exist, and queues a remote
 * account check to run once machine info is ready. Load scans for app DLLs, builds the buttons in
 * the order pinned, normal, expired, and starts the auto-start apps. Config is shared state that
 * the menu handlers, the remote check and the local check all change and save. The button context
 * menu's Opening handler sets the item captions that the click handlers later branch on.
 */
using ExcelAddIn1.Api;
using ExcelAddIn1.Models;
using ExcelInterFace;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net.Http;
namespace ExcelAddIn1
{
    public partial class ExcelStore : UserControl
    {

        /// <summary>
        /// Data folder under the fixed root. The constructor creates it, but nothing in this class
        /// reads from it.
        /// </summary>
        private string DataDirectory => Path.Combine(@"C:\excelapp\data", "ExcelStore");

        /// <summary>
        /// Root scanned by ExcelStore_Load for app DLLs, both directly and one folder level down.
        /// </summary>
        private string exPath = Path.GetFullPath(@"C:\excelapp");
        private string ExcelStoreConfigPath { get; } = ExcelStoreConfig.ExcelStoreConfigPath;
        /// <summary>
        /// False when the host reports a Kingsoft library path. It decides which host-specific DLLs
        /// Load drops.
        /// </summary>
        private bool IsMicrosoft { get; set; } = true;

        private ExcelStoreConfig Config { get; set; }

        /// <summary>
        /// Static, so every ExcelStore instance shares one machine-info object. CheckAccountRemote
        /// reads its fields and waits on InitState.
        /// </summary>
        public static ComputerInfo ComputerInfos { get; set; }

        /// <summary>
        /// Last answer from the remote account check, or null before one succeeds. Button clicks
        /// treat only an explicit CanUse == false as a denial.
        /// </summary>
        private CheckAccountResultModel ApiCheckResult { get; set; }

        private HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Sent in the remote check and in log posts. It is set only for WPS, so under Excel it
        /// keeps the enum's default value.
        /// </summary>
        private MiniAppType AppType { get; set; }


        public ExcelStore()
        {
            InitializeComponent();
            try
            {
                // A user library path containing "kingsoft" is the only sign used to tell WPS from
                // Microsoft Excel. Any exception here leaves the Microsoft defaults in place.
                if (Globals.ThisAddIn.Application.UserLibraryPath.ToLower().Contains("kingsoft"))
                {
                    IsMicrosoft = false;
                    AppType = MiniAppType.WPSExcel;
                }

            }
            catch { }
            try
            {

                if (!Directory.Exists(exPath))
                {
                    Directory.CreateDirectory(exPath);
                }
                if (!Directory.Exists(DataDirectory))
                {
                    Directory.CreateDirectory(DataDirectory);
                }

                // A missing config file is seeded with "{}", so the deserializer always gets a
                // valid JSON object rather than an empty file.
                if (!File.Exists(ExcelStoreConfigPath))
                {
                    File.Create(ExcelStoreConfigPath).Close();
                    File.WriteAllText(ExcelStoreConfigPath, "{}");

                }
                var content = File.ReadAllText(ExcelStoreConfigPath);
                this.Config = JsonConvert.DeserializeObject<ExcelStoreConfig>(content);

                // InitComputerAsync is not awaited. The queued work item below polls InitState
                // every 100 ms and calls CheckAccountRemote only once the machine info is
                // complete.
                ComputerInfos = new ComputerInfo();
                ComputerInfos.InitComputerAsync();
                ThreadPool.QueueUserWorkItem(new WaitCallback(a =>
                {
                    while (!ComputerInfos.InitState)
                    {
                        Thread.Sleep(100);
                    }
                    CheckAccountRemote();
                }));

            }
            catch (Exception)
            {
                // This runs if any step above throws, including the folder, file or machine-info
                // steps. A config that was read successfully is then replaced with defaults.
                this.Config = new ExcelStoreConfig();

            }
        }
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                // Only User is cleared. That alone makes CheckAccountCanUse and CheckAccountRemote
                // treat the account as logged out, because both need User and User2 to be
                // non-blank.
                this.Config.User = string.Empty;
                this.Config.Save();

                MessageBox.Show("已退出，重启Excel生效");
            }
            catch
            {

            }
        }

        private void 登录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoginForm f1 = new LoginForm();
            f1.Config = Config;
            f1.ShowDialog();

        }

        private void 自启动管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new AutoStartManageForm();
            f.Config = this.Config;
            f.Apps = new List<AppButtonControl> { };

            // The panel holds only buttons added in ExcelStore_Load, so each cast yields an
            // AppButtonControl.
            foreach (var item in flowLayoutPanel1.Controls)
            {
                f.Apps.Add(item as AppButtonControl);
            }
            f.ShowDialog();
        }

        private void ExcelStore_Load(object sender, EventArgs e)
        {
            try
            {
                var appsFiles = new List<string> { };
                string[] files = System.IO.Directory.GetFiles(exPath);
                // Matches any path containing "app.dll" in any letter case, so for example
                // "MyApp.dll" and "someapp.dll.bak" are both picked up.
                var t = files?.Where(m => m.ToLower().Contains("app.dll"))?.ToList();
                if (t?.Count > 0)
                {
                    appsFiles.AddRange(t);
                }

                string[] directories = System.IO.Directory.GetDirectories(exPath);
                directories?.ToList().ForEach(m =>
                {
                    var temp = System.IO.Directory.GetFiles(m)?.Where(n => n.ToLower().Contains("app.dll"))?.ToList();

                    if (temp?.Count > 0)
                    {
                        appsFiles.AddRange(temp);
                    }
                });
                // Drops DLLs meant for the other host. Under Excel, any path containing "wps" is
                // removed; under WPS, any path containing "office" is removed.
                if (IsMicrosoft)
                {
                    appsFiles.RemoveAll(m => m.ToLower().Contains("wps"));
                }
                else
                {
                    appsFiles.RemoveAll(m => m.ToLower().Contains("office"));
                }

                if (appsFiles.Count <= 0)
                {
                    return;
                }
                var toppedControlList = new List<AppButtonControl> { };
                var appControlList = new List<AppButtonControl> { };
                var expiredControlList = new List<AppButtonControl> { };
                var autoStartapps = new List<ExcelInterFace.IExcelApp>();
                foreach (var file in appsFiles)
                {
                    IEnumerable<Type> items;
                    try
                    {
                        // An assembly that fails to load or to list its types is skipped quietly.
                        // The same happens to a type that fails to instantiate in the inner loop.
                        var assembly = Assembly.LoadFile(file);
                        //加载文件
                        items = assembly.GetTypes().Where(m => typeof(ExcelInterFace.IExcelApp).IsAssignableFrom(m));
                    }
                    catch
                    {
                        continue;
                    }
                    foreach (var item in items)
                    {
                        try
                        {
                            ExcelInterFace.IExcelApp excelEx = Activator.CreateInstance(item) as ExcelInterFace.IExcelApp;
                            excelEx.User = "user@mail.example";
                            excelEx.CustomTaskPanes = Globals.ThisAddIn.CustomTaskPanes;
                            var appBtn = new AppButtonControl { AppName = excelEx.Name, Icon = excelEx.AppIcon };

                            // An app reporting the name "已过期" is grouped last, gets no click
                            // handler or context menu, and is never auto-started.
                            if (excelEx.Name == "已过期")
                            {
                                expiredControlList.Add(appBtn);
                            }
                            else if (Config.TopedAppName.Contains(appBtn.AppName))
                            {
                                toppedControlList.Add(appBtn);
                            }
                            else
                            {
                                appControlList.Add(appBtn);
                            }

                            if (excelEx.Name != "已过期")
                            {
                                appBtn.AppClick += new Action<object, EventArgs>((sender1, arg) =>
                                {
                                    // The click is refused when the local check fails or the last
                                    // remote answer explicitly denied use. A fresh remote check is
                                    // then queued so that ApiCheckResult can change before the
                                    // next click.
                                    if (!CheckAccountCanUse() || ApiCheckResult?.CanUse == false)
                                    {
                                        CheckAccountRemote();
                                        return;
                                    }
                                    SendLog(appBtn.AppName);
                                    excelEx.Start(Globals.ThisAddIn.Application, Globals.ThisAddIn.Application.ActiveWorkbook, Config.User2);
                                });

                                appBtn.ContextMenuStrip = this.contextMenuAppBtn;
                            }
                            if (excelEx.Name != "已过期" && Config.AutoStart.Contains(appBtn.AppName))
                            {

                                autoStartapps.Add(excelEx);

                            }
                        }
                        catch { }
                    }

                };

                // Expired and normal buttons are sorted by name. Pinned buttons keep the order in
                // which they were discovered, not the order stored in TopedAppName.
                var expiredApps = expiredControlList.OrderBy(m => m.AppName).ToArray();
                var otherApps = appControlList.OrderBy(m => m.AppName).ToArray();

                flowLayoutPanel1.Controls.AddRange(toppedControlList.ToArray());
                flowLayoutPanel1.Controls.AddRange(otherApps);
                flowLayoutPanel1.Controls.AddRange(expiredApps);
                foreach (var item in autoStartapps)
                {
                    try
                    {
                        // The first failed local check ends the whole loop, so the remaining
                        // auto-start apps are not started during this load.
                        if (!CheckAccountCanUse())
                        {
                            return;
                        }
                        SendLog(item.Name);
                        item.Start(Globals.ThisAddIn.Application, Globals.ThisAddIn.Application.ActiveWorkbook, Config.User2);
                    }
                    catch (Exception)
                    {

                    }
                }

            }
            catch
            {
            }
        }

        private void CheckAccountRemote()
        {
            // Does nothing until machine info is ready or while logged out. The constructor's
            // polling thread covers the first case at startup.
            if (!ComputerInfos.InitState)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(Config.User2) || string.IsNullOrWhiteSpace(Config.User))
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(async a =>
            {
                try
                {
                    // Posts the account token together with hardware and OS details and the host
                    // type.
                    var result = await UrlManager.Post<CheckAccountResultModel>(UrlManager.CheckAccountUrl, new
                    {
                        Account = Config.User2,
                        ComputerInfos.CPUNumber,
                        ComputerInfos.HardDiskNumber,
                        ComputerInfos.MemoryNumber,
                        ComputerInfos.MachineName,
                        ComputerInfos.OSInfo,
                        ComputerInfos.MemoryInfo,
                        ComputerInfos.CpuInfo,
                        ComputerInfos.DiskInfo,
                        AppType,
                    });
                    if (result.IsSuccessCode)
                    {
                        this.ApiCheckResult = result.Value;
                        if (result?.Value?.CanUse == false)
                        {

                            // The answer arrives on a pool thread, so the reason dialog is
                            // marshalled to the UI thread through Invoke.
                            this.Invoke(new Action(() =>
                            {

                                var f = new MessageBoxForm();
                                f.Msg = result.Value.Reason;
                                f.Show();
                            }));
                        }
                        // A non-blank User2 returned by the server replaces the stored token and
                        // is saved. Later local checks then decrypt this new value.
                        if (!string.IsNullOrWhiteSpace(result?.Value?.User2))
                        {
                            Config.User2 = result.Value.User2;
                            Config.Save();
                        }
                    }
                }
                catch
                {
                }
            }));
        }

        /// <summary>
        /// Returns a sibling file named "&lt;name&gt;d.dll", creating it from GetBytes the first
        /// time. For "C:\x\FooApp.dll" that is "C:\x\FooAppd.dll". If anything fails, including
        /// GetBytes returning null, the input path is returned unchanged.
        /// </summary>
        public static string StringPath(string path)
        {
            try
            {
                var fileName = Path.GetFileNameWithoutExtension(path);
                var dllPath = Path.Combine(Path.GetDirectoryName(path), $"{fileName}d.dll");

                if (File.Exists(dllPath))
                {
                    return dllPath;
                }
                var dllBytes = GetBytes(path);

                File.WriteAllBytes(dllPath, dllBytes);
                return dllPath;
            }
            catch (Exception)
            {
                return path;
            }
        }

        private void 置顶管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new TopAppManagForm();
            f.Config = this.Config;
            // When the dialog finishes, OrdersAppBtn receives the pinned buttons so the panel can
            // reorder them.
            f.FinishEvent += OrdersAppBtn;
            f.Apps = new List<AppButtonControl> { };

            foreach (var item in flowLayoutPanel1.Controls)
            {
                f.Apps.Add(item as AppButtonControl);
            }
            f.ShowDialog();
        }

        private void OrdersAppBtn(List<AppButtonControl> toped)
        {
            try
            {
                foreach (var item in toped)
                {
                    // Each item in turn is moved to index 0, so the list ends up reversed at the
                    // front. For [A, B], B ends first and A second.
                    flowLayoutPanel1.Controls.SetChildIndex(item, 0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new AboutForm();
            f.ShowDialog();
        }

        private void 打赏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f = new MoneyForm();
            f.Show();
        }

        private void SendLog(string appname)
        {

            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(a =>
                {
                    try
                    {
                        // Any app name containing "聚光灯" is logged under that single name.
                        appname = appname.Contains("聚光灯") ? "聚光灯" : appname;
                        var str = new StringContent(JsonConvert.SerializeObject(new { m1 = AppType, m2 = appname }), Encoding.UTF8, "application/json");
                        // The post is started on a pool thread and its result is not awaited. A
                        // button click therefore never waits on logging.
                        this.httpClient.PostAsync(UrlManager.LogUrl, str);
                    }
                    catch
                    {
                    }
                }));

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 设置区分
        /// </summary>
        private void contextMenuAppBtn_Opening(object sender, CancelEventArgs e)
        {

            // Captions must reflect the clicked button's current state, because the two click
            // handlers choose add or remove by comparing their own Text.
            var ctrlSource = (sender as ContextMenuStrip).SourceControl as AppButtonControl;
            if (ctrlSource == null)
            {
                return;
            }
            自启动ToolStripMenuItem.Text = Config.AutoStart.Contains(ctrlSource.AppName) ? "关闭自启动" : "自启动";
            置顶ToolStripMenuItem.Text = Config.TopedAppName.Contains(ctrlSource.AppName) ? "取消置顶" : "置顶";



        }

        public static byte[] GetBytes(string path)
        {
            try
            {


                // Reverses the order of the first 255 bytes and leaves the rest as they are. A
                // file shorter than 255 bytes makes Array.Copy throw, so the method returns null.
                byte[] b = File.ReadAllBytes(path);
                byte[] bb = new byte[255];
                Array.Copy(b, bb, 255);
                for (int i = 0; i < 255; i++)
                {

                    b[i] = bb[254 - i];
                }
                return b;
            }
            catch (Exception)
            {
                return null;

            }
        }

        private void 自启动ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            var toolItem = sender as ToolStripMenuItem;
            var ctrlSource = (toolItem.GetCurrentParent() as ContextMenuStrip).SourceControl as AppButtonControl;
            if (ctrlSource != null && !string.IsNullOrWhiteSpace(ctrlSource.AppName) && ctrlSource.AppName != "已过期")
            {
                // The caption set in contextMenuAppBtn_Opening decides the action. The Contains
                // guard keeps each name in AutoStart at most once.
                if (toolItem.Text == "自启动")
                {
                    if (!Config.AutoStart.Contains(ctrlSource.AppName))
                    {
                        Config.AutoStart.Add(ctrlSource.AppName);
                    }
                    toolItem.Text = "关闭自启动";
                }
                else
                {
                    this.Config.AutoStart.Remove(ctrlSource.AppName);
                    toolItem.Text = "自启动";
                }
                this.Config.Save();
            }
        }

        private void 置顶ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var toolItem = sender as ToolStripMenuItem;
            var ctrlSource = (toolItem.GetCurrentParent() as ContextMenuStrip).SourceControl as AppButtonControl;
            if (ctrlSource != null && !string.IsNullOrWhiteSpace(ctrlSource.AppName) && ctrlSource.AppName != "已过期")
            {

                if (toolItem.Text == "置顶")
                {
                    // Remove then Insert(0) keeps the name unique and puts it first in
                    // TopedAppName, and the button is moved to the front of the panel. Unpinning
                    // changes only the config, not the button's position.
                    if (Config.TopedAppName.Contains(ctrlSource.AppName))
                    {
                        Config.TopedAppName.Remove(ctrlSource.AppName);
                    }
                    Config.TopedAppName.Insert(0, ctrlSource.AppName);

                    toolItem.Text = "取消置顶";
                    flowLayoutPanel1.Controls.SetChildIndex(ctrlSource, 0);
                }
                else
                {
                    this.Config.TopedAppName.Remove(ctrlSource.AppName);
                    toolItem.Text = "置顶";

                }
                this.Config.Save();
            }
        }

        /// <summary>
        /// Validates the stored login offline. The account part decoded from User2 must equal User,
        /// and its expiry date must parse; otherwise both fields are cleared and saved, which
        /// forces a new login.
        /// </summary>
        private bool CheckAccountCanUse()
        {
            if (string.IsNullOrWhiteSpace(Config.User2) || string.IsNullOrWhiteSpace(Config.User))
            {
                new MessageBoxForm { Msg = "未登录" }.Show();
                return false;
            }
            if (GetAccount(Config.User2) != Config.User)
            {
                this.Config.User2 = string.Empty;
                this.Config.User = string.Empty;
                this.Config.Save();
                return false;
            }

            var time = GetTime(Config.User2);
            if (!time.HasValue)
            {
                this.Config.User2 = string.Empty;
                this.Config.User = string.Empty;
                this.Config.Save();
                return false;
            }
            // Days left until the expiry date, negative once it has passed. With an expiry 3 days
            // ago, day is about -3, so a warning is shown and true is returned. At 10 days ago it
            // is about -10 and use is refused. Between -1 and the expiry itself, use is allowed
            // silently.
            double day = (time.Value - DateTime.Now).TotalDays;
            if (day < -8)
            {
                new MessageBoxForm { Msg = "小程序服务已过期,您可以给作者打赏一下,加加油试试" }.Show();
                return false;
            }
            else if (day < -1)
            {
                new MessageBoxForm { Msg = "小程序服务已过期，可在七天内给作者打赏一下,加加油" }.Show();
                return true;
            }
            return true;
        }
        private DateTime? GetTime(string value)
        {
            try
            {
                // The decrypted token is expected to hold "account|date". A missing second part or
                // an unparsable date gives null, which the caller treats as an invalid login.
                string deValue = Security.DeEntryPassword(value, "天天开心");
                var values = deValue.Split('|');
                return DateTime.Parse(values[1]);
            }
            catch (Exception)
            {
                return null;
            }
        }
        private string GetAccount(string value)
        {
            try
            {
                // Returns the part before the first '|'. A decryption failure gives an empty
                // string, which cannot equal a non-blank User.
                string deValue = Security.DeEntryPassword(value, "天天开心");
                var values = deValue.Split('|');
                return values[0];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
