/*
 * Shows the picture at UrlManager.PayUrl, loaded asynchronously when the form loads so the window
 * appears without waiting.
 */
using System;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    public partial class MoneyForm : Form
    {
        public MoneyForm()
        {
            InitializeComponent();
        }

        private void MoneyForm_Load(object sender, EventArgs e)
        {
            收款码PictureBox.LoadAsync(UrlManager.PayUrl);
        }
    }
}
