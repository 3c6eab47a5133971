/*
 * Lets the user tick which apps are pinned. Config and Apps must be set before the form loads; OK
 * saves the ticked names to Config.TopedAppName, passes the matching buttons to FinishEvent and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExcelAddIn1
{
    public partial class TopAppManagForm : Form
    {
        public ExcelStoreConfig Config { get; set; }
        public List<AppButtonControl> Apps { get; set; }

        /// <summary>
        /// Gets the pinned buttons last to first: each one moved to the front leaves them in the saved order.
        /// </summary>
        public event Action<List<AppButtonControl>> FinishEvent;

        public TopAppManagForm()
        {
            InitializeComponent();
        }

        private void TopAppManagForm_Load(object sender, EventArgs e)
        {
            foreach (var app in Apps.Where(m => m != null))
            {
                应用CheckedListBox.Items.Add(app.AppName, Config.TopedAppName.Contains(app.AppName));
            }
        }

        private void 确定Button_Click(object sender, EventArgs e)
        {
            Config.TopedAppName = 应用CheckedListBox.CheckedItems.Cast<string>().ToList();
            Config.Save();
            // Names keep list order, which is the order of Apps: ticking A and C of A, B, C saves
            // [A, C] and raises [C, A]. With duplicate names, First picks the earliest button each
            // time.
            FinishEvent?.Invoke(Config.TopedAppName.AsEnumerable().Reverse().Select(name => Apps.First(m => m?.AppName == name)).ToList());
            this.Close();
        }
    }
}
