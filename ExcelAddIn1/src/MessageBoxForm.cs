/*
 * A top-most notice whose Msg property is the text of its one label; the OK button closes it.
 */
using System;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    /// <summary>
    /// 不阻塞的提示框
    /// </summary>
    public partial class MessageBoxForm : Form
    {
        public MessageBoxForm()
        {
            InitializeComponent();
        }

        public string Msg
        {
            get => 消息Label.Text;
            set => 消息Label.Text = value;
        }

        private void 确定Button_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
