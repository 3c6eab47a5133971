namespace ExcelAddIn1
{
    partial class LoginForm
    {
        private System.Windows.Forms.Label 账号Label;
        private System.Windows.Forms.TextBox 账号TextBox;
        private System.Windows.Forms.Label 密码Label;
        private System.Windows.Forms.TextBox 密码TextBox;
        private System.Windows.Forms.Button 登录Button;
        private System.Windows.Forms.Button 注册Button;
        private System.Windows.Forms.Label 提示Label;

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.账号Label = new System.Windows.Forms.Label();
            this.账号TextBox = new System.Windows.Forms.TextBox();
            this.密码Label = new System.Windows.Forms.Label();
            this.密码TextBox = new System.Windows.Forms.TextBox();
            this.登录Button = new System.Windows.Forms.Button();
            this.注册Button = new System.Windows.Forms.Button();
            this.提示Label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // 账号Label
            // 
            this.账号Label.Location = new System.Drawing.Point(20, 23);
            this.账号Label.Size = new System.Drawing.Size(50, 20);
            this.账号Label.Text = "账号";
            // 
            // 账号TextBox
            // 
            this.账号TextBox.Location = new System.Drawing.Point(75, 20);
            this.账号TextBox.Name = "账号TextBox";
            this.账号TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // 密码Label
            // 
            this.密码Label.Location = new System.Drawing.Point(20, 58);
            this.密码Label.Size = new System.Drawing.Size(50, 20);
            this.密码Label.Text = "密码";
            // 
            // 密码TextBox
            // 
            this.密码TextBox.Location = new System.Drawing.Point(75, 55);
            this.密码TextBox.Name = "密码TextBox";
            this.密码TextBox.PasswordChar = '*';
            this.密码TextBox.Size = new System.Drawing.Size(180, 21);
            // 
            // 登录Button
            // 
            this.登录Button.Location = new System.Drawing.Point(75, 90);
            this.登录Button.Name = "登录Button";
            this.登录Button.Size = new System.Drawing.Size(80, 26);
            this.登录Button.Text = "登录";
            this.登录Button.Click += new System.EventHandler(this.登录Button_Click);
            // 
            // 注册Button
            // 
            this.注册Button.Location = new System.Drawing.Point(175, 90);
            this.注册Button.Name = "注册Button";
            this.注册Button.Size = new System.Drawing.Size(80, 26);
            this.注册Button.Text = "注册";
            this.注册Button.Click += new System.EventHandler(this.注册Button_Click);
            // 
            // 提示Label
            // 
            this.提示Label.ForeColor = System.Drawing.Color.Red;
            this.提示Label.Location = new System.Drawing.Point(20, 125);
            this.提示Label.Name = "提示Label";
            this.提示Label.Size = new System.Drawing.Size(260, 40);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.登录Button;
            this.ClientSize = new System.Drawing.Size(290, 170);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.账号Label, this.账号TextBox, this.密码Label, this.密码TextBox, this.登录Button, this.注册Button, this.提示Label });
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
