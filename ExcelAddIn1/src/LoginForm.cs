/*
 * Logs in or registers with the typed account and password, checking both locally before posting,
 * and shows failure reasons in the red hint label. A login whose result has State true stores the
 * account as Config.User and the returned Msg as Config.User2, saves Config and closes, so Config
 * must be set first; registering only shows the returned Msg.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    public partial class LoginForm : Form
    {
        public ExcelStoreConfig Config { get; set; }

        public LoginForm()
        {
            InitializeComponent();
        }

        private async void 登录Button_Click(object sender, EventArgs e)
        {
            var result = await Post(UrlManager.LoginUrl);
            // Null means the local check rejected the input or the request gave no value; any
            // reason is then already on the label.
            if (result?.State == true)
            {
                Config.User = 账号TextBox.Text;
                Config.User2 = result.Msg;
                Config.Save();
                this.Close();
            }
            else if (result != null)
            {
                提示Label.Text = result.Msg;
            }
        }

        private async void 注册Button_Click(object sender, EventArgs e)
        {
            var result = await Post(UrlManager.RegisterUrl);
            if (result != null)
            {
                提示Label.Text = result.Msg;
            }
        }

        /// <summary>
        /// Posts the account and password once CheckAccount accepts them; shows why when either fails.
        /// </summary>
        private async Task<RegisterOrLoginResult> Post(string url)
        {
            var check = CheckAccountResult.CheckAccount(账号TextBox.Text, 密码TextBox.Text);
            if (!check.AccountOk)
            {
                提示Label.Text = check.Msg;
                return null;
            }

            var result = await UrlManager.Post<RegisterOrLoginResult>(url, new { Account = 账号TextBox.Text, Password = 密码TextBox.Text });
            // A failed request shows its error and still falls through to return its Value.
            if (!result.IsSuccessCode)
            {
                提示Label.Text = result.ErrorMsg;
            }
            return result.Value;
        }
    }
}
