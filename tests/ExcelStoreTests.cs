/*
 * Drives the store pane through its buttons, context menu, management dialogs, login, account
 * check and pay form, using the apps in Env.Apps and the StoreServer. Each test starts with
 * Env.Reset and a store.config text, copies in the tests DLL, whose Z应用, A应用 and 过期应用 show up as
 * apps, and reads results back from the button order or from the config file on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExcelAddIn1;
using Newtonsoft.Json;
using Xunit;

namespace ExcelStore.Tests
{
    public class ExcelStoreTests
    {
        /// <summary>
        /// Parsed afresh from the file on each use, so assertions see what the add-in saved rather
        /// than what it holds in memory.
        /// </summary>
        private static ExcelStoreConfig Saved => JsonConvert.DeserializeObject<ExcelStoreConfig>(Env.Config());

        /// <summary>
        /// App names in the order their buttons are found in the pane's control tree.
        /// </summary>
        private static string[] Names(Microsoft.VisualStudio.Tools.Applications.Runtime.ExcelHost host) => Env.Buttons(host).Select(b => b.AppName).ToArray();

        [Fact]
        public void AppList_PinnedFirst_ExpiredLast_AndTheOtherHostsAppsDropped()
        {
            // Pinning Z应用 in the config is what puts it ahead of A应用.
            Env.Reset("{\"TopedAppName\":[\"Z应用\"]}");
            Env.AddApp(Env.Out("ExcelStore.Tests.dll"), Path.Combine("sub", "testsapp.dll"));
            Env.AddApp(Env.Out("ColumnNameApp.dll"), "wpsapp.dll");
            // A file that is not an assembly must be skipped without stopping the rest of the
            // list.
            File.WriteAllText(Path.Combine(Env.Apps, "badapp.dll"), "not a dll");
            var host = Env.Start();
            // Z应用 comes first as pinned, A应用 next and 已过期 last; wpsapp.dll and badapp.dll give no
            // button under Excel.
            Assert.Equal(new[] { "Z应用", "A应用", "已过期" }, Names(host));
            host.Close();

            // After renaming to officeapp.dll, the tests DLL is the one left out when the host
            // runs as WPS, while wpsapp.dll now gives 列名示例.
            File.Move(Path.Combine(Env.Apps, "sub", "testsapp.dll"), Path.Combine(Env.Apps, "sub", "officeapp.dll"));
            host = Env.Start(wps: true);
            Assert.Equal(new[] { "列名示例" }, Names(host));
            host.Close();
        }

        [Fact]
        public void AppClick_WithoutLogin_StartsNothing_AndAMismatchedAccountIsCleared()
        {
            Env.Reset();
            Env.AddApp(Env.Out("ExcelStore.Tests.dll"), "testsapp.dll");
            var host = Env.Start();
            Env.Buttons(host).Single(b => b.AppName == "A应用").PerformClick();
            // With no user in the config, a click shows 未登录 and starts nothing.
            Assert.Contains(Application.OpenForms.OfType<MessageBoxForm>(), f => f.Msg == "未登录");
            Assert.Null(Env.Started);
            host.Close();

            // User2 begins with a different account than User; clicking must then blank both
            // fields in the saved config.
            Env.Reset("{\"User\":\"12345678\",\"User2\":\"87654321|2099-01-01\"}");
            Env.AddApp(Env.Out("ExcelStore.Tests.dll"), "testsapp.dll");
            host = Env.Start();
            Env.Buttons(host).Single(b => b.AppName == "A应用").PerformClick();
            Assert.Equal("", Saved.User);
            Assert.Equal("", Saved.User2);
            Assert.Null(Env.Started);
            host.Close();
        }

        [Fact]
        public void AppMenu_PinsAndAutoStarts_SavedAndShownAtTheNextStart()
        {
            Env.Reset();
            Env.AddApp(Env.Out("ExcelStore.Tests.dll"), "testsapp.dll");
            var host = Env.Start();
            // contextMenuAppBtn is private, so it is read by reflection; RightClick before each
            // item opens the menu for z.
            var menu = Env.Private<ContextMenuStrip>(Env.Store(host), "contextMenuAppBtn");
            var z = Env.Buttons(host).Single(b => b.AppName == "Z应用");
            foreach (var index in new[] { 0, 1 })
            {
                Env.RightClick(z);
                // The saved config checked below shows that item 0 pinned z and item 1 turned on
                // auto-start.
                menu.Items[index].PerformClick();
            }
            // Pinning moves z's button to the front at once, without a restart.
            Assert.Same(z, Env.Buttons(host)[0]);
            Assert.Equal(new[] { "Z应用" }, Saved.TopedAppName);
            Assert.Equal(new[] { "Z应用" }, Saved.AutoStart);
            host.Close();

            host = Env.Start();
            menu = Env.Private<ContextMenuStrip>(Env.Store(host), "contextMenuAppBtn");
            z = Env.Buttons(host)[0];
            Assert.Equal("Z应用", z.AppName);
            Env.RightClick(z);
            // The item texts, to unpin and to turn off auto-start, show that the restarted pane
            // read both settings from store.config.
            Assert.Equal(new[] { "取消置顶", "关闭自启动" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            menu.Items[0].PerformClick();
            Env.RightClick(z);
            menu.Items[1].PerformClick();
            Assert.Empty(Saved.TopedAppName);
            Assert.Empty(Saved.AutoStart);
            host.Close();
        }

        [Fact]
        public void ManageForms_SaveWhatIsChecked_AndPinnedButtonsMoveToTheFrontInThatOrder()
        {
            Env.Reset();
            Env.AddApp(Env.Out("ExcelStore.Tests.dll"), "testsapp.dll");
            var host = Env.Start();
            var store = Env.Store(host);
            // WhenShown is armed before the handler runs because the handler opens the dialog
            // modally and returns only after Check has clicked OK.
            Env.WhenShown<TopAppManagForm>(f => Check(f, "Z应用", "已过期"));
            Env.Call(store, "置顶管理ToolStripMenuItem_Click", null, EventArgs.Empty);
            // The checked order, Z应用 then 已过期, is saved, and the pinned buttons move to the front
            // in that order with A应用 after them.
            Assert.Equal(new[] { "Z应用", "已过期" }, Saved.TopedAppName);
            Assert.Equal(new[] { "Z应用", "已过期", "A应用" }, Names(host));

            Env.WhenShown<AutoStartManageForm>(f => Check(f, "A应用"));
            Env.Call(store, "自启动管理ToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "A应用" }, Saved.AutoStart);
            // Saving auto-start leaves the pins as they were.
            Assert.Equal(new[] { "Z应用", "已过期" }, Saved.TopedAppName);
            host.Close();
        }

        private static void Check(Form form, params string[] names)
        {
            // Items are found by their shown name; a name not in the list gives index -1, and
            // SetItemChecked throws.
            var list = Env.Private<CheckedListBox>(form, "应用CheckedListBox");
            foreach (var name in names)
            {
                list.SetItemChecked(list.Items.IndexOf(name), true);
            }
            Env.Private<Button>(form, "确定Button").PerformClick();
        }

        [Fact]
        public void Login_ChecksTheAccountBeforePosting_AndAServerRefusalLeavesStoreConfig()
        {
            Env.Reset("{\"User\":\"\",\"User2\":\"\"}");
            var form = new LoginForm { Config = Saved };
            form.Show();
            var tip = Env.Private<Label>(form, "提示Label");
            // Five digits fail the local account rule, so the tip shows the rule's message; Pump
            // gives the click handler time to finish.
            Env.Private<TextBox>(form, "账号TextBox").Text = "12345";
            Env.Private<TextBox>(form, "密码TextBox").Text = "abcdef";
            Env.Private<Button>(form, "登录Button").PerformClick();
            Env.Pump(() => false, 500);
            Assert.Equal("账号只能由6-11位数字构成", tip.Text);

            // Eight digits pass the local check, so the form posts to the StoreServer, whose login
            // answers State false with a message containing 拒绝.
            Env.Private<TextBox>(form, "账号TextBox").Text = "12345678";
            Env.Private<Button>(form, "登录Button").PerformClick();
            Env.Pump(() => tip.Text.Contains("拒绝"));
            Assert.Contains("拒绝", tip.Text);
            // The file text must match exactly what Reset wrote, so a refused login saves nothing.
            Assert.Equal("{\"User\":\"\",\"User2\":\"\"}", Env.Config());
            form.Close();
        }

        [Fact]
        public void Start_WithAnAccount_ShowsTheRemoteCheckReason()
        {
            Env.Reset("{\"User\":\"12345678\",\"User2\":\"87654321|2099-01-01\"}");
            var host = Env.Start();
            // With an account in the config, start reaches the StoreServer's checkaccount, which
            // answers CanUse false; the message box shows its Reason text unchanged.
            Env.Pump(() => Application.OpenForms.OfType<MessageBoxForm>().Any(f => f.Msg.Contains("拒绝")));
            Assert.Contains(Application.OpenForms.OfType<MessageBoxForm>(), f => f.Msg == "账号校验服务为替身，总是拒绝");
            host.Close();
        }

        [Fact]
        public void Money_ShowsTheImageAtPayUrl()
        {
            Env.Reset();
            var form = new MoneyForm();
            form.Show();
            var picture = Env.Private<PictureBox>(form, "收款码PictureBox");
            // The StoreServer's only image is a 200 by 200 white PNG, so a width of 200 shows that
            // the form loaded it; Pump waits because the image arrives later.
            Env.Pump(() => picture.Image?.Width == 200);
            Assert.Equal(200, picture.Image.Width);
            form.Close();
        }
    }
}
