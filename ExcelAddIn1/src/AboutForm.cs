/*
 * Shows the add-in name and the version number of its own assembly in a small centred window that
 * the OK button closes.
 */
using System;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            版本Label.Text = "版本：" + typeof(AboutForm).Assembly.GetName().Version;
        }

        private void 确定Button_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
