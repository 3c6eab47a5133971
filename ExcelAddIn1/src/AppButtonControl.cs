/*
 * One mini-app as a flat button with its icon above its name: AppName and Icon map onto the
 * button's Text and Image, and clicks are re-raised as AppClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    /// <summary>
    /// 小程序按钮：图标在上，名称在下；一个控件，右键菜单的SourceControl就是它
    /// </summary>
    public partial class AppButtonControl : Button
    {
        public event Action<object, EventArgs> AppClick;

        public AppButtonControl()
        {
            InitializeComponent();
        }

        public string AppName
        {
            get => this.Text;
            set => this.Text = value;
        }

        public Image Icon
        {
            get => this.Image;
            // Any image set here is redrawn at 32×32 to fit the 84×72 button; null clears it.
            set => this.Image = value == null ? null : new Bitmap(value, 32, 32);
        }

        private void AppButtonControl_Click(object sender, EventArgs e)
        {
            // The button itself is the sender, so one handler can serve every app.
            AppClick?.Invoke(this, e);
        }
    }
}
