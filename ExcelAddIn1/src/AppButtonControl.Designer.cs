namespace ExcelAddIn1
{
    partial class AppButtonControl
    {
        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AppButtonControl
            // 
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Size = new System.Drawing.Size(84, 72);
            this.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.UseVisualStyleBackColor = true;
            this.Click += new System.EventHandler(this.AppButtonControl_Click);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
