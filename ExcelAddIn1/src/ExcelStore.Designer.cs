namespace ExcelAddIn1
{
    partial class ExcelStore
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip appMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem 登录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuAppBtn;
        private System.Windows.Forms.ToolStripMenuItem 自启动ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 置顶ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自启动管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 置顶管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打赏ToolStripMenuItem;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.appMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.登录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自启动管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.置顶管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuAppBtn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.置顶ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自启动ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打赏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuStrip.SuspendLayout();
            this.contextMenuAppBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.ContextMenuStrip = this.appMenuStrip;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(296, 442);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // appMenuStrip
            // 
            this.appMenuStrip.Font = new System.Drawing.Font("宋体", 9F);
            this.appMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.登录ToolStripMenuItem,
            this.退出ToolStripMenuItem,
            this.自启动管理ToolStripMenuItem,
            this.置顶管理ToolStripMenuItem,
            this.关于ToolStripMenuItem,
            this.打赏ToolStripMenuItem});
            this.appMenuStrip.Name = "appMenuStrip";
            this.appMenuStrip.Size = new System.Drawing.Size(181, 158);
            // 
            // 登录ToolStripMenuItem
            // 
            this.登录ToolStripMenuItem.Name = "登录ToolStripMenuItem";
            this.登录ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.登录ToolStripMenuItem.Text = "登录";
            this.登录ToolStripMenuItem.Click += new System.EventHandler(this.登录ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 自启动管理ToolStripMenuItem
            // 
            this.自启动管理ToolStripMenuItem.Name = "自启动管理ToolStripMenuItem";
            this.自启动管理ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.自启动管理ToolStripMenuItem.Text = "自启动管理";
            this.自启动管理ToolStripMenuItem.Click += new System.EventHandler(this.自启动管理ToolStripMenuItem_Click);
            // 
            // 置顶管理ToolStripMenuItem
            // 
            this.置顶管理ToolStripMenuItem.Name = "置顶管理ToolStripMenuItem";
            this.置顶管理ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.置顶管理ToolStripMenuItem.Text = "置顶管理";
            this.置顶管理ToolStripMenuItem.Click += new System.EventHandler(this.置顶管理ToolStripMenuItem_Click);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.关于ToolStripMenuItem.Text = "关于";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // contextMenuAppBtn
            // 
            this.contextMenuAppBtn.Font = new System.Drawing.Font("宋体", 9F);
            this.contextMenuAppBtn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.置顶ToolStripMenuItem,
            this.自启动ToolStripMenuItem});
            this.contextMenuAppBtn.Name = "contextMenuAppBtn";
            this.contextMenuAppBtn.Size = new System.Drawing.Size(107, 48);
            this.contextMenuAppBtn.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuAppBtn_Opening);
            // 
            // 置顶ToolStripMenuItem
            // 
            this.置顶ToolStripMenuItem.Name = "置顶ToolStripMenuItem";
            this.置顶ToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.置顶ToolStripMenuItem.Text = "置顶";
            this.置顶ToolStripMenuItem.Click += new System.EventHandler(this.置顶ToolStripMenuItem_Click);
            // 
            // 自启动ToolStripMenuItem
            // 
            this.自启动ToolStripMenuItem.Name = "自启动ToolStripMenuItem";
            this.自启动ToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.自启动ToolStripMenuItem.Text = "自启动";
            this.自启动ToolStripMenuItem.Click += new System.EventHandler(this.自启动ToolStripMenuItem_Click);
            // 
            // 打赏ToolStripMenuItem
            // 
            this.打赏ToolStripMenuItem.Name = "打赏ToolStripMenuItem";
            this.打赏ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.打赏ToolStripMenuItem.Text = "打赏";
            this.打赏ToolStripMenuItem.Click += new System.EventHandler(this.打赏ToolStripMenuItem_Click);
            // 
            // ExcelStore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "ExcelStore";
            this.Size = new System.Drawing.Size(296, 442);
            this.Load += new System.EventHandler(this.ExcelStore_Load);
            this.appMenuStrip.ResumeLayout(false);
            this.contextMenuAppBtn.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
