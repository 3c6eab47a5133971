/*
 * xUnit tests check that Security round-trips text under a Chinese key, that column numbers map to
 * letter names up to ZZ on both the instance and static paths, that AppLabel changes are reported
 * through Fun_ChangeAppLabel, and that the example app's Start adds one visible pane holding a
 * column-name label. The pane test resets Env before starting its host and closes the host at the
 * end.
 */
using System;
using System.Linq;
using ExcelInterFace;
using ExcelInterFace.Example;
using ExcelInterFace.MyUserControl;
using Xunit;

namespace ExcelStore.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Security_RoundTrip_WithAChineseKey_PassingCharactersOutsideTheAlphabet()
        {
            var text = "12345678|天天 2026-12-14 10:00";
            var secret = Security.EntryPassword(text, "天天开心");
            Assert.NotEqual(text.Substring(0, 8), secret.Substring(0, 8));
            // Position 8 of the cipher text still holds the separator, while the account digits
            // before it and the Chinese characters after it change.
            Assert.Equal("|", secret.Substring(8, 1));
            Assert.NotEqual("天天", secret.Substring(9, 2));
            Assert.Equal(text, Security.DeEntryPassword(secret, "天天开心"));

            var user2 = Security.EntryPassword("12345678|2026-12-14 10:00", "YOUR_SECRET_KEY");
            // GetAccount and GetTime are called on the encrypted string itself.
            Assert.Equal("12345678", user2.GetAccount());
            Assert.Equal(new DateTime(2026, 12, 14, 10, 0, 0), user2.GetTime());
        }

        [Fact]
        public void GetColumnChar_NamesEveryColumnUpToZZ()
        {
            var app = new Z应用();
            // 702 is 26*26+26, the last two-letter name ZZ, so 703 must throw.
            var columns = new[] { 1, 26, 27, 52, 676, 702 };
            var names = new[] { "A", "Z", "AA", "AZ", "YZ", "ZZ" };
            Assert.Equal(names, columns.Select(app.GetColumnChar));
            Assert.Equal(names, columns.Select(BaseExcelApp.GetColumnCharString));
            Assert.Equal("列超过索引", Assert.Throws<Exception>(() => app.GetColumnChar(703)).Message);
            Assert.Equal("列超过索引", Assert.Throws<Exception>(() => BaseExcelApp.GetColumnCharString(703)).Message);
        }

        [Fact]
        public void AppLabel_IsTheNameUntilSet_AndCallsFunChangeAppLabel()
        {
            var app = new Z应用();
            string changed = null;
            app.Fun_ChangeAppLabel = label => changed = label;
            Assert.Equal("Z应用", app.AppLabel);
            app.AppLabel = "新标签";
            Assert.Equal("新标签", changed);
            Assert.Equal("新标签", app.AppLabel);
        }

        [Fact]
        public void Example_StartAddsItsPane_WithTheColumnName()
        {
            Env.Reset();
            var host = Env.Start();
            var app = new ColumnNameApp { CustomTaskPanes = host.AddIn.CustomTaskPanes };
            app.Start(host.Application, host.Application.ActiveWorkbook, null);
            Assert.Single(host.AddIn.CustomTaskPanes, p => p.Title == "列名示例" && p.Visible);
            var columnName = Env.Find<RadiusLabelControl>(host).Single();
            Assert.Equal("列名：AA", columnName.Text);
            // Region is read only after Pump's condition sees it set, and Refresh must then keep
            // that same instance.
            Env.Pump(() => columnName.Region != null);
            var region = columnName.Region;
            columnName.Refresh();
            Assert.Same(region, columnName.Region);
            host.Close();
        }
    }
}
