/*
 * Writes the .NET Framework TrustManager PromptingLevel zone values under both the plain and
 * Wow6432Node HKEY_LOCAL_MACHINE paths. It then adds an empty string value named ExcelAppStore to
 * the AddinsWL key under HKEY_CURRENT_USER and starts setup.exe. The two zone helpers report
 * success as booleans. Main prints one line if either of them worked. When the AddinsWL key is
 * missing, setup still starts but Main returns before the final ReadLine.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.Linq;

namespace WpsExcelInstall
{
    class Program
    {
        static void Main(string[] args)
        {
            // Both zone helpers and StartVsto catch their own exceptions, so this handler only
            // sees failures from the current-user steps; a throw there also skips StartVsto.
            try
            {
                var reg32 = SetPromptingLevel32();
                var reg64 = SetPromptingLevel64();
                // "ok" needs only one of the two writes to succeed; each helper prints its own
                // exception message, for example when HKEY_LOCAL_MACHINE is not writable.
                if (reg32 || reg64)
                {
                    Console.WriteLine("ok");
                }

                var currentUser = Registry.CurrentUser;
                // Opened writable so SetValue below can add the value; registry key names are
                // case-insensitive, so lower-casing the path still finds the mixed-case key.
                RegistryKey key = currentUser.OpenSubKey(
                    @"Software\kingsoft\Office\ET\AddinsWL".ToLower(), true);
                // Nothing is registered here, but setup still runs, and the return skips the
                // Console.ReadLine at the end of Main.
                if (key == null)
                {
                    currentUser?.Close();
                    Console.WriteLine("未检测到wps");

                    StartVsto();
                    return;
                }

                string[] valueName = key.GetValueNames();

                // Only the name's presence is checked, so an existing ExcelAppStore value is left
                // as it is whatever its data.
                if (valueName != null && valueName.Contains("ExcelAppStore"))
                {
                    Console.WriteLine("wps小程序已经注册过");
                }
                else
                {
                    // The data is an empty string; only the value name records the registration.
                    key.SetValue("ExcelAppStore", "", RegistryValueKind.String);
                    Console.WriteLine("wps小程序注册成功");
                }

                key?.Close();
                currentUser?.Close();
               
                StartVsto();
            }
            catch
            {
                Console.WriteLine("wps小程序注册失败");
            }
            Console.ReadLine();
        }

        /// <summary>
        /// Any failure to start setup.exe, such as the file not being found, is printed rather than
        /// thrown, so Main goes on to wait for input.
        /// </summary>
        private static void StartVsto()
        {
            try
            {
                Process.Start("setup.exe");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 查该值是否存在
        /// </summary>
        private static bool IsRegistryKeyExist(string sKeyName)
        {
            RegistryKey currentUser = Registry.CurrentUser;
            RegistryKey software = currentUser.OpenSubKey(@"Software\kingsoft\Office\ET\AddinsWL");

            // Compares subkey names, not value names, with exact case-sensitive equality and
            // returns true at the first match.
            string[] keyNames = software.GetSubKeyNames();
            foreach (string name in keyNames)
            {
                if (name == sKeyName)
                {
                    currentUser.Close();
                    software.Close();
                    return true;
                }
            }
            currentUser.Close();
            software.Close();
            return false;
        }

        private static bool IsRegistryValueNameExist(string sValueName)
        {
            RegistryKey currentUser = Registry.CurrentUser;
            RegistryKey software = currentUser.OpenSubKey(@"Software\kingsoft\Office\ET\AddinsWL");

            // Same scan as IsRegistryKeyExist but over value names; both keys are closed before
            // either return.
            string[] valueNames = software.GetValueNames();
            foreach (string value in valueNames)
            {
                if (value == sValueName)
                {
                    currentUser.Close();
                    software.Close();
                    return true;
                }
            }
            currentUser.Close();
            software.Close();
            return false;
        }

        /// <summary>
        /// Writes Enabled for MyComputer, LocalIntranet and TrustedSites, AuthenticodeRequired for
        /// Internet, and Disabled for UntrustedSites. CreateSubKey opens the key if it already
        /// exists.
        /// </summary>
        private static bool SetPromptingLevel64()
        {
            try
            {
                var key = Registry.LocalMachine.CreateSubKey(
                    @"SOFTWARE\Wow6432Node\MICROSOFT\.NETFramework\Security\TrustManager\" + "PromptingLevel");
                key.SetValue("MyComputer", "Enabled");
                key.SetValue("LocalIntranet", "Enabled");
                key.SetValue("Internet", "AuthenticodeRequired");
                key.SetValue("TrustedSites", "Enabled");
                key.SetValue("UntrustedSites", "Disabled");
                key.Close();

                Console.WriteLine("64位 Reg Done!");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same five values at the path without Wow6432Node; in a 32-bit process on 64-bit Windows
        /// this path is redirected to Wow6432Node, so both helpers may write the same key.
        /// </summary>
        private static bool SetPromptingLevel32()
        {
            try
            {
                RegistryKey key = Registry.LocalMachine.CreateSubKey(
                        @"SOFTWARE\MICROSOFT\.NETFramework\Security\TrustManager\" + "PromptingLevel");
                key.SetValue("MyComputer", "Enabled");
                key.SetValue("LocalIntranet", "Enabled");
                key.SetValue("Internet", "AuthenticodeRequired");
                key.SetValue("TrustedSites", "Enabled");
                key.SetValue("UntrustedSites", "Disabled");
                key.Close();

                Console.WriteLine("32位 Reg Done!");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
