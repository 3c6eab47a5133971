/*
 * Tests the add-in's main-framework handling, its assembly loader, posting and account rules
 * against the StoreServer that Env starts on localhost:5000. Tests that touch the framework folder
 * call ForgetFramework first, because static properties of Ribbon1 and MainFrameworkManager and
 * the folder on disk would otherwise carry one test's result into the next. Pack lays bytes out
 * the way the StoreServer serves its DLL, with the first 255 reversed, so a test can plant
 * framework or app files in the form the add-in reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExcelAddIn1;
using InterfaceExcelMainFramework;
using Microsoft.Office.Core;
using Xunit;

namespace ExcelStore.Tests
{
    public class AddInTests
    {
        private static string FrameworkDir => Path.Combine(Ribbon1.MainAppPathDir, "MainFramework");

        /// <summary>
        /// This is where the downloaded framework is expected: a folder named by the served DLL's
        /// major version, which the GetMainFramework test expects to be 3, holding
        /// Ribbon1.MainAppName.
        /// </summary>
        private static string Served => Path.Combine(FrameworkDir, "3", Ribbon1.MainAppName);

        /// <summary>Forgets the framework that an earlier test found, as a new start of Excel would.</summary>
        private static void ForgetFramework()
        {
            Env.Reset();
            Ribbon1.AppName = string.Empty;
            // Both are non-public static properties, so SetStatic writes them by reflection; if
            // they stayed set, the next test could see the framework an earlier test found.
            Env.SetStatic(typeof(MainFrameworkManager), "CurrentMainFrameworkFile", null);
            Env.SetStatic(typeof(MainFrameworkManager), "HasCheckUpdate", false);
            if (Directory.Exists(Ribbon1.MainAppPathDir))
            {
                // Deleting the whole app folder removes every downloaded version, so each test
                // starts with no framework on disk.
                Directory.Delete(Ribbon1.MainAppPathDir, true);
            }
        }

        private static byte[] Pack(byte[] plain)
        {
            // Clone leaves the caller's array unchanged, since LoadFile_PrefersTheSiblingDll packs
            // the same plain bytes twice. plain must hold at least 255 bytes or Array.Reverse
            // throws. Byte 0 ends up at index 254, byte 254 ends up at index 0, and bytes from
            // index 255 on stay where they are.
            var packed = (byte[])plain.Clone();
            Array.Reverse(packed, 0, 255);
            return packed;
        }

        [Fact]
        public void Start_ShowsOneStorePane_AndTheRibbonLoadLooksForTheMainFramework()
        {
            ForgetFramework();
            var host = Env.Start();
            Assert.Single(host.AddIn.CustomTaskPanes, p => p.Title == "小程序商店");
            // Single on the ExcelStore controls found in the host shows that the store pane holds
            // exactly one store control.
            Assert.Single(Env.Find<ExcelAddIn1.ExcelStore>(host));
            // The framework folder exists after start even though ForgetFramework deleted it, so
            // loading the ribbon already looked for a framework there.
            Assert.True(Directory.Exists(FrameworkDir));
            host.Close();
        }

        [Fact]
        public void AllApps_ShowsTheMainFrameworkDockedRight_AndAgainWhenHidden_Once()
        {
            ForgetFramework();
            // The download must return an empty string before Env.Start runs, so the pane the
            // button opens is built from a framework already on disk.
            Assert.Equal(string.Empty, MainFrameworkManager.DownloadMainFramework());
            var host = Env.Start();
            var allApps = Env.Find<Button>(host).Single(b => b.Text == "所有应用");
            allApps.PerformClick();
            var pane = host.AddIn.CustomTaskPanes.Single(p => p.Title == "小程序主框架");
            Assert.Equal(MsoCTPDockPosition.msoCTPDockPositionRight, pane.DockPosition);
            Assert.Equal(Ribbon1.GetWidth(Ribbon1.Width), pane.Width);
            // Hiding the pane and clicking again must show the same pane: a count of two, the
            // store pane and this one, proves that no second framework pane was added.
            pane.Visible = false;
            allApps.PerformClick();
            Assert.True(pane.Visible);
            Assert.Equal(2, host.AddIn.CustomTaskPanes.Count);
            host.Close();
        }

        [Fact]
        public void GetMainFramework_KeepsTheHighestVersion_FlagsTheRest_AndDeletesFlagged()
        {
            ForgetFramework();
            Assert.Equal(string.Empty, MainFrameworkManager.DownloadMainFramework());
            // A folder that already holds delete.txt counts as flagged and is expected to be gone
            // after the next GetMainFramework call.
            Directory.CreateDirectory(Path.Combine(FrameworkDir, "flagged"));
            File.WriteAllText(Path.Combine(FrameworkDir, "flagged", "delete.txt"), "");
            Directory.CreateDirectory(Path.Combine(FrameworkDir, "empty"));
            Directory.CreateDirectory(Path.Combine(FrameworkDir, "1"));
            // The tests DLL, packed and saved as MainAppName, holds 旧主框架, whose Version is 1, so
            // this folder is an older framework than the served one.
            File.WriteAllBytes(Path.Combine(FrameworkDir, "1", Ribbon1.MainAppName), Pack(File.ReadAllBytes(Env.Out("ExcelStore.Tests.dll"))));

            // Keeping version 3 writes a delete.txt into both the empty folder and the version 1
            // folder, while the kept folder gets none.
            Assert.Equal(3, MainFrameworkManager.GetMainFramework().Version);
            Assert.False(Directory.Exists(Path.Combine(FrameworkDir, "flagged")));
            Assert.True(File.Exists(Path.Combine(FrameworkDir, "empty", "delete.txt")));
            Assert.True(File.Exists(Path.Combine(FrameworkDir, "1", "delete.txt")));
            Assert.False(File.Exists(Path.Combine(FrameworkDir, "3", "delete.txt")));
        }

        [Fact]
        public void CheckUpdate_DownloadsTheNewerServedFramework_Packed()
        {
            ForgetFramework();
            // The StoreServer's framework has a major version above 2, so it answers true and a
            // download follows; that download finishes only later, which is why Pump waits.
            MainFrameworkManager.CheckUpdate(2);
            // Both conditions are required: the DLL is in place and no downloaded .zip remains in
            // the folder.
            Env.Pump(() => File.Exists(Served) && !Directory.GetFiles(FrameworkDir, "*.zip").Any());
            // Windows executables start with MZ, so GetBytes must undo the 255-byte reversal the
            // server applied.
            Assert.Equal("MZ", Encoding.ASCII.GetString(ExcelAddIn1.ExcelStore.GetBytes(Served), 0, 2));
        }

        [Fact]
        public void LoadFile_PrefersTheSiblingDll_ReadsPackedBytes_AndAnswersFromItsCache()
        {
            // A fresh folder under the run's working folder means that paths cached by other tests
            // cannot match.
            var dir = Path.GetFullPath("load-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var plain = File.ReadAllBytes(Env.Out("ColumnNameApp.dll"));
            // Sibling.dll holds 300 zero bytes and cannot load on its own; getting ColumnNameApp
            // back shows that LoadFile read Siblingd.dll, the same name with d before the
            // extension.
            File.WriteAllBytes(Path.Combine(dir, "Sibling.dll"), new byte[300]);
            File.WriteAllBytes(Path.Combine(dir, "Siblingd.dll"), plain);
            Assert.Equal("ColumnNameApp", CheckAccountResult.Assembly.LoadFile(Path.Combine(dir, "Sibling.dll")).GetName().Name);

            var packed = Path.Combine(dir, "Packed.dll");
            File.WriteAllBytes(packed, Pack(plain));
            var assembly = CheckAccountResult.Assembly.LoadFile(packed);
            Assert.Equal("ColumnNameApp", assembly.GetName().Name);
            File.Delete(packed);
            // After the file is deleted, the same Assembly object still comes back, so loaded
            // assemblies are cached by path.
            Assert.Same(assembly, CheckAccountResult.Assembly.LoadFile(packed));

            var late = Path.Combine(dir, "Late.dll");
            // A missing path gives null but is not cached: once the file is written, the same path
            // loads.
            Assert.Null(CheckAccountResult.Assembly.LoadFile(late));
            File.WriteAllBytes(late, Pack(plain));
            Assert.Equal("ColumnNameApp", CheckAccountResult.Assembly.LoadFile(late).GetName().Name);
        }

        [Fact]
        public void Post_GivesErrorMsgOnARefusedConnection_AndNoneOnAnErrorStatus()
        {
            Env.Reset();
            // Nothing listens on port 5001, so the connection is refused. Task.Run keeps the call
            // off this thread, which Reset tied to the WinForms message loop and which Result then
            // blocks.
            var refused = Task.Run(() => UrlManager.Post<RegisterOrLoginResult>("http://localhost:5001/api/account/login", new { })).Result;
            Assert.False(refused.IsSuccessCode);
            Assert.NotNull(refused.ErrorMsg);
            // The StoreServer answers unknown paths with 404, so a reply that arrives with an
            // error status leaves ErrorMsg null.
            var missing = Task.Run(() => UrlManager.Post<RegisterOrLoginResult>(UrlManager.BaseUrlPath + "/api/none", new { })).Result;
            Assert.False(missing.IsSuccessCode);
            Assert.Null(missing.ErrorMsg);
        }

        [Fact]
        public void CheckAccount_Rules()
        {
            // Accounts must be 6 to 11 digits: 11 digits pass, 12 fail with the message, and a
            // letter fails. Passwords must be 6 to 20 characters, so 5 and 21 fail while 20
            // passes. "My*Table1" fails because it contains table in another case, and the message
            // names the word in lower case.
            Assert.True(CheckAccountResult.CheckAccount("12345678901", "abcdef").AccountOk);
            Assert.Equal("账号只能由6-11位数字构成", CheckAccountResult.CheckAccount("123456789012", "abcdef").Msg);
            Assert.False(CheckAccountResult.CheckAccount("a1234567", "abcdef").AccountOk);
            Assert.Equal("密码位数：6-20", CheckAccountResult.CheckAccount("123456", "abcde").Msg);
            Assert.True(CheckAccountResult.CheckAccount("123456", new string('a', 20)).AccountOk);
            Assert.False(CheckAccountResult.CheckAccount("123456", new string('a', 21)).AccountOk);
            Assert.Equal("密码不能含有敏感词：table", CheckAccountResult.CheckAccount("123456", "My*Table1").Msg);
        }
    }

    /// <summary>An older main framework: the tests DLL packed as ExcelAppStoreMainWPF.dll.</summary>
    public class 旧主框架 : IExcelMainFramework
    {
        public string FrameworkTitle => "旧主框架";
        /// <summary>
        /// This is lower than the served framework's 3, so GetMainFramework keeps the served one
        /// and flags this one's folder.
        /// </summary>
        public int Version => 1;
        public Microsoft.Office.Interop.Excel.Application Application { get; set; }
        public Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes { get; set; }
    }
}
