namespace ExcelAddIn1
{
    partial class MessageBoxForm
    {
        private System.Windows.Forms.Label 消息Label;
        private System.Windows.Forms.Button 确定Button;

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.消息Label = new System.Windows.Forms.Label();
            this.确定Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // 消息Label
            // 
            this.消息Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.消息Label.Name = "消息Label";
            this.消息Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // 确定Button
            // 
            this.确定Button.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.确定Button.Name = "确定Button";
            this.确定Button.Text = "确定";
            this.确定Button.Click += new System.EventHandler(this.确定Button_Click);
            // 
            // MessageBoxForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 140);
            this.Controls.Add(this.消息Label);
            this.Controls.Add(this.确定Button);
            this.Name = "MessageBoxForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
