namespace ExcelAddIn1
{
    partial class MoneyForm
    {
        private System.Windows.Forms.PictureBox 收款码PictureBox;

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.收款码PictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // 收款码PictureBox
            // 
            this.收款码PictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.收款码PictureBox.Name = "收款码PictureBox";
            this.收款码PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // MoneyForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Controls.Add(this.收款码PictureBox);
            this.Name = "MoneyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打赏";
            this.Load += new System.EventHandler(this.MoneyForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
