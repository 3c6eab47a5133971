/*
 * A sample mini-app with a solid square icon. Start builds a task pane holding a number box for a
 * column index from 1 to 702, a rounded label with the text GetColumnChar gives for that index,
 * refreshed on every change, and an elliptic label showing AppLabel. It points Fun_ChangeAppLabel
 * at that label so later label changes show there, then opens the pane on Excel's active window
 * under the app's Name.
 */
using System.Drawing;
using System.Windows.Forms;
using ExcelInterFace.MyUserControl;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelInterFace.Example
{
    /// <summary>
    /// 示例小程序：输入列号，显示列名
    /// </summary>
    public class ColumnNameApp : BaseExcelApp
    {
        public ColumnNameApp()
        {
            AppIcon = new Bitmap(32, 32);
            using (var g = Graphics.FromImage(AppIcon))
            {
                g.Clear(Color.SteelBlue);
            }
        }

        public override string Name => "列名示例";

        public override void Start(Excel.Application excel, Excel.Workbook workbook, string user2)
        {
            var panel = new UserControl();
            var column = new NumericUpDown { Minimum = 1, Maximum = 702, Value = 27, Dock = DockStyle.Top };
            var columnName = new RadiusLabelControl { BorderRadius = 12, BackColor = Color.LightSkyBlue, Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
            column.ValueChanged += (s, e) => columnName.Text = "列名：" + GetColumnChar((int)column.Value);
            // Fills the label once for the starting value 27, since ValueChanged only fires on
            // later changes.
            columnName.Text = "列名：" + GetColumnChar((int)column.Value);
            // With Dock Top, the control added last sits highest, so the pane reads top to bottom
            // as app label, number box, column label.
            panel.Controls.Add(columnName);
            panel.Controls.Add(column);
            var appLabel = new ElipseLabelControl { Text = AppLabel, BackColor = Color.Gold, Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
            panel.Controls.Add(appLabel);
            Fun_ChangeAppLabel = label => appLabel.Text = label;
            CustomTaskPanes.Add(panel, Name, excel.ActiveWindow).Visible = true;
        }
    }
}
