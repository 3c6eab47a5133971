/*
 * Shifts text around a fixed character ring with a repeating key, and turns encrypted user strings
 * into an account name and a date. EntryPassword and DeEntryPassword undo each other for any
 * character in the ring. GetAccount and GetTime decrypt with the same fixed key and read the first
 * and second '|'-separated fields.
 */
using ExcelInterFace.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ExcelInterFace
{
    /// <summary>
    /// 安全加密类
    /// </summary>
    public static class Security
	{
        /// <summary>
        /// Built once from the resource text plus ASCII letters, digits and symbols. Distinct keeps
        /// only the first occurrence of each character in order, so every character has one fixed
        /// index, and both methods treat the list as a ring of that size.
        /// </summary>
        private static List<char> AllChar { get; } = (Resources.AllChina + "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@#$%^&*()").Distinct().ToList();

        /// <summary>
        /// 根据密钥，进行加密
        /// </summary>
        /// <param name="input"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string EntryPassword(string input, string key)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < input.Length; i++)
            {
                var one = input[i];
                var oneIndex = AllChar.IndexOf(one);
                if (oneIndex >= 0)
                {
                    // The key repeats by position. An empty key throws DivideByZeroException here,
                    // but only once a character of the input is in the ring.
                    var keyIndex = i % key.Length;
                    var keyOne = key[keyIndex];
                    var keyOneIndex = AllChar.IndexOf(keyOne);
                    if (keyOneIndex >= 0)
                    {
                        var entry = oneIndex - keyOneIndex;
                        // Both indices are below Count, so one wrap is enough. With a ring of N,
                        // character index 5 and key index 7 give −2, which wraps to N−2.
                        entry = entry < 0 ? entry + AllChar.Count : entry;
                        builder.Append(AllChar[entry]);
                    }
                    else
                    {
                        // Characters missing from the ring, in either the input or the key, pass
                        // through unchanged, so the output is as long as the input.
                        builder.Append(one);
                    }
                }
                else
                {
                    builder.Append(one);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 根据密钥，进行解密
        /// </summary>
        /// <param name="entryInput"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string DeEntryPassword(string entryInput, string key)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < entryInput.Length; i++)
            {
                var one = entryInput[i];
                var oneIndex = AllChar.IndexOf(one);
                if (oneIndex >= 0)
                {
                    var keyIndex = i % key.Length;
                    var keyOne = key[keyIndex];
                    var keyOneIndex = AllChar.IndexOf(keyOne);
                    if (keyOneIndex >= 0)
                    {
                        var entry = oneIndex + keyOneIndex;
                        // Reverses the shift above: N−2 plus 7 gives N+5, which wraps back to 5.
                        entry = entry > AllChar.Count - 1 ? entry - AllChar.Count : entry;
                        builder.Append(AllChar[entry]);
                    }
                    else
                    {
                        builder.Append(one);
                    }
                }
                else
                {
                    builder.Append(one);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 从特定属性中获取账号
        /// </summary>
		/// <param name="user2">从文件属性的USER属性中获取的加密字符串</param>
        /// <returns></returns>
        public static string GetAccount(this string user2)
        {
            try
            {
                // Split always yields at least one field, so the catch only handles failures such
                // as null input, and then returns an empty string.
                return DeEntryPassword(user2, "YOUR_SECRET_KEY").Split('|')[0];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 从特定属性中获取有效性
        /// </summary>
		/// <param name="user2">从文件属性的USER属性中获取的加密字符串</param>
        /// <returns></returns>
        public static DateTime? GetTime(this string user2)
        {
            try
            {
                // A missing second field or text that DateTime.Parse (current culture) can't read
                // makes this return null.
                return DateTime.Parse(DeEntryPassword(user2, "YOUR_SECRET_KEY").Split('|')[1]);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
