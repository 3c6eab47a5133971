namespace ExcelAddIn1
{
    partial class AboutForm
    {
        private System.Windows.Forms.Label 名称Label;
        private System.Windows.Forms.Label 版本Label;
        private System.Windows.Forms.Button 确定Button;

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.名称Label = new System.Windows.Forms.Label();
            this.版本Label = new System.Windows.Forms.Label();
            this.确定Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // 名称Label
            // 
            this.名称Label.Dock = System.Windows.Forms.DockStyle.Top;
            this.名称Label.Font = new System.Drawing.Font("宋体", 16F);
            this.名称Label.Name = "名称Label";
            this.名称Label.Size = new System.Drawing.Size(280, 60);
            this.名称Label.Text = "小程序商店";
            this.名称Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 版本Label
            // 
            this.版本Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.版本Label.Name = "版本Label";
            this.版本Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 确定Button
            // 
            this.确定Button.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.确定Button.Name = "确定Button";
            this.确定Button.Text = "确定";
            this.确定Button.Click += new System.EventHandler(this.确定Button_Click);
            // 
            // AboutForm
            // 
            this.ClientSize = new System.Drawing.Size(280, 140);
            this.Controls.Add(this.版本Label);
            this.Controls.Add(this.名称Label);
            this.Controls.Add(this.确定Button);
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关于";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
