/*
 * Lets the user tick which apps start automatically. Config and Apps must be set before the form
 * loads, since loading reads both; OK replaces Config.AutoStart with the ticked names, saves and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    public partial class AutoStartManageForm : Form
    {
        public ExcelStoreConfig Config { get; set; }
        public List<AppButtonControl> Apps { get; set; }

        public AutoStartManageForm()
        {
            InitializeComponent();
        }

        private void AutoStartManageForm_Load(object sender, EventArgs e)
        {
            // Null entries in Apps are skipped; an app starts ticked when its name is already in
            // Config.AutoStart.
            foreach (var app in Apps.Where(m => m != null))
            {
                应用CheckedListBox.Items.Add(app.AppName, Config.AutoStart.Contains(app.AppName));
            }
        }

        private void 确定Button_Click(object sender, EventArgs e)
        {
            Config.AutoStart = 应用CheckedListBox.CheckedItems.Cast<string>().ToList();
            Config.Save();
            this.Close();
        }
    }
}
