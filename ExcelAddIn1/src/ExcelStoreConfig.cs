/*
 * Saves user settings as JSON to a fixed file. Save serializes every public property with Json.NET
 * and overwrites the file. Any failure, such as a missing directory, is silently ignored.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace ExcelAddIn1
{
    public class ExcelStoreConfig
    {
        public static string ExcelStoreConfigPath { get; } = Path.Combine("C:\\excelapp\\data", "ExcelStore", "store.config");

        public string User { get; set; }
        public string User2 { get; set; }
        /// <summary>
        /// These lists start empty rather than null, so a fresh object serializes them as empty
        /// arrays.
        /// </summary>
        public List<string> TopedAppName { get; set; } = new List<string>();
        public List<string> AutoStart { get; set; } = new List<string>();

        public void Save()
        {
            try
            {
                var str = JsonConvert.SerializeObject(this);
                File.WriteAllText(ExcelStoreConfigPath, str);
            }
            catch (Exception)
            {
            }
        }
    }
}
