/*
 * Runs WpsExcelInstall.exe under mono three times with HOME set to a fresh folder, so Mono's
 * file-based registry for the current user lives there, and checks what the installer prints on
 * each run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace ExcelStore.Tests
{
    public class InstallerTests
    {
        private static string Run(string home)
        {
            var start = new ProcessStartInfo("mono", Env.Out("WpsExcelInstall.exe"))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["LANG"] = "C.UTF-8";
            var process = Process.Start(start);
            // Closing input first means any prompt that reads it gets end of stream instead of
            // waiting.
            process.StandardInput.Close();
            // Output is read to the end before WaitForExit, so a full pipe cannot stall the child
            // process.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        [Fact]
        public void Installer_RegistersExcelAppStoreInWpsWhiteListOnce()
        {
            var home = Path.GetFullPath("home-" + Guid.NewGuid().ToString("N"));
            Assert.Contains("未检测到wps", Run(home));

            // Creating this folder makes the key exist in Mono's registry, which the installer
            // takes as WPS being present; it then writes its value into values.xml in that folder.
            var key = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "kingsoft", "office", "et", "addinswl");
            Directory.CreateDirectory(key);
            var first = Run(home);
            Assert.Contains("wps小程序注册成功", first);
            Assert.Contains("Cannot find the specified file", first);
            Assert.Contains("ExcelAppStore", File.ReadAllText(Path.Combine(key, "values.xml")));
            // A third run finds its value already there and only reports it.
            Assert.Contains("wps小程序已经注册过", Run(home));

            var prompting = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MICROSOFT\.NETFramework\Security\TrustManager\PromptingLevel");
            Assert.Equal("AuthenticodeRequired", prompting.GetValue("Internet"));
            Assert.Equal("Disabled", prompting.GetValue("UntrustedSites"));
        }
    }
}
