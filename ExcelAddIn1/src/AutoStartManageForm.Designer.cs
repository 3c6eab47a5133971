namespace ExcelAddIn1
{
    partial class AutoStartManageForm
    {
        private System.Windows.Forms.CheckedListBox 应用CheckedListBox;
        private System.Windows.Forms.Button 确定Button;

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.应用CheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.确定Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // 应用CheckedListBox
            // 
            this.应用CheckedListBox.CheckOnClick = true;
            this.应用CheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.应用CheckedListBox.Name = "应用CheckedListBox";
            // 
            // 确定Button
            // 
            this.确定Button.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.确定Button.Name = "确定Button";
            this.确定Button.Text = "确定";
            this.确定Button.Click += new System.EventHandler(this.确定Button_Click);
            // 
            // AutoStartManageForm
            // 
            this.ClientSize = new System.Drawing.Size(260, 300);
            this.Controls.Add(this.应用CheckedListBox);
            this.Controls.Add(this.确定Button);
            this.Name = "AutoStartManageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自启动管理";
            this.Load += new System.EventHandler(this.AutoStartManageForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
