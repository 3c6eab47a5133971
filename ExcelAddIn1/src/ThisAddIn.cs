/*
 * At add-in startup, puts a new ExcelStore control into a custom task pane on Excel's active
 * window and shows it.
 */
using System;

namespace ExcelAddIn1
{
    public partial class ThisAddIn
    {
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            var pane = this.CustomTaskPanes.Add(new ExcelStore(), "小程序商店", this.Application.ActiveWindow);
            pane.Visible = true;
        }

        private void InternalStartup()
        {
            // Called from the constructor, so the handler is attached before the host raises
            // Startup.
            this.Startup += new EventHandler(ThisAddIn_Startup);
        }
    }
}
