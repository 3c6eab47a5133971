/*
 * Checks an account/password pair against format rules, and loads assemblies through a chain of
 * fallbacks. CheckAccount applies its rules in order and returns at the first failure, with
 * AccountOk false and a message. When every rule passes, it returns AccountOk true with no
 * message. The nested Assembly class tries the sources in order and keeps each loaded assembly in
 * a static cache shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace ExcelAddIn1
{
    public class CheckAccountResult
    {
        /// <summary>
        /// The pattern has no anchors, so the check below also requires the first match to equal
        /// the whole string.
        /// </summary>
        private static Regex AccountRegex { get; } = new Regex(@"\d{6,11}");

        public static CheckAccountResult CheckAccount(string account, string pwd)
        {
            var accountResult = new CheckAccountResult() { AccountOk = false };

            // "abc123456" first matches "123456", which is not the whole string, so it fails.
            // Twelve digits first match only eleven, so they also fail.
            if (!AccountRegex.IsMatch(account) || AccountRegex.Match(account).Value != account)
            {
                accountResult.AccountOk = false;
                accountResult.Msg = "账号只能由6-11位数字构成";
                return accountResult;
            }


            // The length range is inclusive: 6 and 20 characters pass, and 5 or 21 fail.
            if (pwd.Length > 20 || pwd.Length < 6)
            {
                accountResult.AccountOk = false;
                accountResult.Msg = "密码位数：6-20";
                return accountResult;
            }

            // The password is lowercased, so "Select123" is caught by "select". The message names
            // the first list entry found.
            foreach (var s in sqlList)
            {
                if (pwd.ToLower().Contains(s))
                {
                    accountResult.AccountOk = false;
                    accountResult.Msg = "密码不能含有敏感词：" + s;
                    return accountResult;
                }
            }

            accountResult.AccountOk = true;
            return accountResult;
        }
        public bool AccountOk { get; set; }
        public string Msg { get; set; }

        /// <summary>
        /// The entries are lowercase to match the lowercased password.
        /// </summary>
        static List<string> sqlList = new List<string>() { "select", "delete", "update", "insert", "table", "alter", "*", "null" };


        /// <summary>
        /// This name hides System.Reflection.Assembly, so the framework type is written with its
        /// full name.
        /// </summary>
        public class Assembly
        {


            /// <summary>
            /// Order: cache, then sibling "&lt;name&gt;d.dll" ("Foo.dll" gives "Food.dll"), then
            /// bytes, then ExcelStore.StringPath(path). Only a loaded assembly is cached.
            /// </summary>
            public static System.Reflection.Assembly LoadFile(string path)
            {
                // An exception anywhere in the cache, sibling-file or byte steps drops through to
                // the ExcelStore.StringPath attempt. A null result from LoadFromBytes does the
                // same.
                try
                {
                    System.Reflection.Assembly assembly;
                    // The cache is keyed by the caller's path, not by the file actually loaded.
                    if (cache.TryGetValue(path, out assembly))
                    {
                        return assembly;
                    }

                    var fileName = System.IO.Path.GetFileNameWithoutExtension(path);
                    var dllPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), fileName + "d.dll");

                    if (System.IO.File.Exists(dllPath))
                    {
                        assembly = System.Reflection.Assembly.LoadFile(dllPath);
                        cache[path] = assembly;
                        return assembly;
                    }
                    assembly = LoadFromBytes(path);
                    if (assembly != null)
                    {
                        cache[path] = assembly;
                        return assembly;
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(ExcelStore.StringPath(path));
                    cache[path] = assembly;
                    return assembly;
                }
                catch (Exception)
                {
                }

                // Failures are not cached, so a later call retries every step.
                return null;
            }


            public static System.Reflection.Assembly LoadFromBytes(string path)
            {
                try
                {
                    // Any exception is swallowed and shown only as a null result.
                    return System.Reflection.Assembly.Load(ExcelStore.GetBytes(path));
                }
                catch (Exception)
                {
                }
                return null;
            }

            /// <summary>
            /// Lookup and insert are separate calls, so two threads may both load the same path,
            /// and the last write wins.
            /// </summary>
            static System.Collections.Concurrent.ConcurrentDictionary<string, System.Reflection.Assembly> cache = new System.Collections.Concurrent.ConcurrentDictionary<string, System.Reflection.Assembly>();
        }
    }
}
