/*
 * Finds, loads and refreshes the main framework add-in kept in subfolders of apps/MainFramework.
 * GetMainFramework reuses the cached file path when it has one. Otherwise it scans each subfolder:
 * it removes folders that are flagged or fail to load, flags folders that lack the main DLL, keeps
 * the highest Version, and flags the rest so a later scan deletes them. When nothing loads, it
 * starts a background DownloadMainFramework and returns null. CheckUpdate asks the server whether
 * a newer version exists and downloads it into the same folder, so it is picked up by the next
 * scan. CurrentMainFrameworkFile, HasCheckUpdate and one shared HttpClient are the state these
 * calls share.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ExcelAddIn1
{
    public static class MainFrameworkManager
    {
        private static string MainFrameworkDirectoryName => "MainFramework";
        private static string CurrentMainFrameworkFile { get; set; }
        private static string MainFrameworkDir = Path.Combine(Ribbon1.MainAppPathDir, MainFrameworkDirectoryName);
        public static InterfaceExcelMainFramework.IExcelMainFramework GetMainFramework()
        {
            // A cached path is used only if its file name is exactly MainAppName. The file is
            // loaded again and a fresh instance is created on every call. If no class implements
            // the interface, the method falls through to a full rescan.
            if (!string.IsNullOrWhiteSpace(CurrentMainFrameworkFile) && Path.GetFileName(CurrentMainFrameworkFile) == Ribbon1.MainAppName)
            {
                var type = CheckAccountResult.Assembly.LoadFile(CurrentMainFrameworkFile).GetTypes().FirstOrDefault(m => m.IsClass && typeof(InterfaceExcelMainFramework.IExcelMainFramework).IsAssignableFrom(m));
                if (type != null)
                {
                    return Activator.CreateInstance(type) as InterfaceExcelMainFramework.IExcelMainFramework;
                }
            }

            // Creating the folder first keeps GetDirectories from throwing on a first run.
            if (!Directory.Exists(MainFrameworkDir))
            {
                Directory.CreateDirectory(MainFrameworkDir);
            }

            List<MainFrameworkModel> mainModels = new List<MainFrameworkModel>();
            var dirs = Directory.GetDirectories(MainFrameworkDir);
            dirs?.ToList().ForEach(m =>
            {
                var files = Directory.GetFiles(m);
                // Any file whose name contains "delete" in any case, such as the delete.txt
                // written by SetDeleteFlag, marks the folder for removal. A folder flagged in one
                // scan is therefore deleted in the next.
                if (files.Any(f => Path.GetFileName(f).ToLower().Contains("delete")))
                {
                    DeleteDirectory(m);
                    return;
                }

                var mainappPath = files.FirstOrDefault(n => Path.GetFileName(n) == Ribbon1.MainAppName);
                if (mainappPath == null)
                {
                    SetDeleteFlag(m);
                    return;
                }

                // A non-null result means a class implementing the interface was created. Null
                // covers both a missing class and any load error, and either way the folder is
                // deleted.
                var mainFramework = LoadMainFramework(mainappPath, m);
                if (mainFramework == null)
                {
                    DeleteDirectory(m);
                    return;
                }
                mainModels.Add(new MainFrameworkModel { DirectoryPath = m, MainFramework = mainFramework, FilePath = mainappPath });
            });
            if (mainModels != null && mainModels.Count > 0)
            {
                // Ties go to the first folder in enumeration order. For example, with versions 3,
                // 5 and 5 the first 5 is kept and the other two folders are flagged.
                var current = mainModels.FirstOrDefault(m => m.MainFramework.Version == mainModels.Max(n => n.MainFramework.Version));

                mainModels.Remove(current);
                mainModels.ForEach(m => SetDeleteFlag(m.DirectoryPath));
                CurrentMainFrameworkFile = current.FilePath;
                return current.MainFramework;
            }

            // This is fire-and-forget and swallows all errors. The caller gets null now, and a
            // later call may find the newly extracted folder.
            Task.Run(() =>
            {
                try
                {
                    DownloadMainFramework();
                }
                catch (Exception)
                {
                }
            });
            return null;
        }
        static HttpClient http = new HttpClient();
        /// <summary>
        /// HasCheckUpdate is set only after a success status code, so a failed request or an error
        /// status is retried on the next call. The body is compared case-insensitively with "true"
        /// to decide whether to download.
        /// </summary>
        public static void CheckUpdate(int currentVersion)
        {
            if (HasCheckUpdate)
            {
                return;
            }

            System.Threading.Tasks.Task.Run(() =>
           {
               try
               {
                   var dic = new Dictionary<string, string>();
                   dic.Add("currentVersion", currentVersion.ToString());
                   var formData = new FormUrlEncodedContent(dic);
                   var response = http.PostAsync(UrlManager.Url_CheckExcelMainFramework, formData).Result;
                   if (response.IsSuccessStatusCode)
                   {
                       HasCheckUpdate = true;
                       var result = response.Content.ReadAsStringAsync().Result;
                       if (result?.ToLower() == bool.TrueString.ToLower())
                       {
                           System.Threading.Tasks.Task.Run(() =>
                           {
                               DownloadMainFramework();
                           });
                       }
                   }
               }
               catch (Exception)
               {

               }
           });
        }

        private static bool HasCheckUpdate { get; set; } = false;

        /// <summary>
        /// Writes an empty delete.txt if none exists, ignoring any error. The folder itself is
        /// removed by the next GetMainFramework scan.
        /// </summary>
        private static void SetDeleteFlag(string dir)
        {
            try
            {
                var delFile = Path.Combine(dir, "delete.txt");
                if (!File.Exists(delFile))
                {
                    File.Create(delFile).Close();
                }
            }
            catch (Exception)
            {

            }
        }

        private static void DeleteDirectory(string dir)
        {
            try
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns an empty string after a successful download, the status code name on a
        /// non-success response, or the exception message on a thrown error. The "client" form
        /// value comes from EntryPassword applied to the current time, to the minute, and a fixed
        /// tag.
        /// </summary>
        public static string DownloadMainFramework()
        {
            try
            {
                Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                keyValuePairs.Add("client", ExcelInterFace.Security.EntryPassword(DateTime.Now.ToString("yyyy-MM-dd HH:mm"), "DownLoadMainFramework"));
                var formData = new FormUrlEncodedContent(keyValuePairs);
                var response = http.PostAsync(UrlManager.Url_ExcelMainFramework, formData).Result;
                if (response.IsSuccessStatusCode)
                {
                    var bytes = response.Content.ReadAsByteArrayAsync().Result;
                    if (!Directory.Exists(MainFrameworkDir))
                    {
                        Directory.CreateDirectory(MainFrameworkDir);
                    }
                    var mainFrameworkName = string.Empty;
                    if (response.Headers.TryGetValues("mainFrameworkName", out var mainFrameworkValues))
                    {
                        // The header value is URL-decoded, and Path.GetFileName keeps only its
                        // last segment, so the file is written directly inside MainFrameworkDir.
                        mainFrameworkName = Path.GetFileName(WebUtility.UrlDecode(mainFrameworkValues.FirstOrDefault() ?? string.Empty));
                    }
                    if (string.IsNullOrWhiteSpace(mainFrameworkName))
                    {
                        mainFrameworkName = "ExcelMainFramework.zip";
                    }
                    var filePath = Path.Combine(MainFrameworkDir, mainFrameworkName);
                    File.WriteAllBytes(filePath, bytes);
                    try
                    {
                        // The archive is extracted into MainFrameworkDir itself, and
                        // GetMainFramework scans only subfolders there. Extraction errors are
                        // ignored, for example when files already exist, and the zip is deleted
                        // either way.
                        ZipFile.ExtractToDirectory(filePath, MainFrameworkDir);
                    }
                    catch (Exception)
                    {

                    }
                    File.Delete(filePath);
                    return string.Empty;
                }

                return response.StatusCode.ToString();
            }
            catch (Exception ex)
            {

                return ex.Message;
            }
        }

        /// <summary>
        /// Copies the folder's other DLLs into the add-in's base directory before loading the main
        /// DLL, then returns the first class implementing the interface. It returns null if there
        /// is none or on any error.
        /// </summary>
        private static InterfaceExcelMainFramework.IExcelMainFramework LoadMainFramework(string mainappPath, string dir)
        {
            try
            {
                // The ".dll" match is case-sensitive, and the main DLL is excluded by exact path
                // comparison.
                List<string> dlls = Directory.GetFiles(dir)?.Where(m => m.EndsWith(".dll") && m != mainappPath).ToList();
                CopyDependDll(dlls);
                var type = CheckAccountResult.Assembly.LoadFile(mainappPath).GetTypes().FirstOrDefault(m => m.IsClass && typeof(InterfaceExcelMainFramework.IExcelMainFramework).IsAssignableFrom(m));
                if (type == null)
                {
                    return null;
                }

                return Activator.CreateInstance(type) as InterfaceExcelMainFramework.IExcelMainFramework;
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// A DLL already present in the base directory is never replaced, so whichever framework
        /// folder copied it first keeps its version. Per-file errors are skipped.
        /// </summary>
        private static void CopyDependDll(List<string> dlls)
        {
            try
            {
                if (dlls == null || dlls.Count <= 0)
                {
                    return;
                }

                var currentpath = AppDomain.CurrentDomain.BaseDirectory;

                foreach (var dll in dlls)
                {
                    try
                    {
                        var fileName = Path.GetFileName(dll);
                        var targetFile = Path.Combine(currentpath, fileName);
                        if (File.Exists(targetFile))
                        {
                            continue;
                        }
                        File.Copy(dll, targetFile, true);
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
    }

    /// <summary>
    /// Pairs a scanned folder with its main DLL path and loaded instance, so GetMainFramework can
    /// pick the highest version and flag the others.
    /// </summary>
    public class MainFrameworkModel
    {
        public string DirectoryPath { get; set; }
        public string FilePath { get; internal set; }
        public InterfaceExcelMainFramework.IExcelMainFramework MainFramework { get; set; }
    }
}
