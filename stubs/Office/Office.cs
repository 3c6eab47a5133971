// Stand-in for Excel's interop types and the VSTO runtime's Microsoft.Office.Tools types: only the
// members that the add-in, its library and its mini-apps call. The window that plays Excel is ExcelHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public string UserLibraryPath { get; set; }
        public Workbook ActiveWorkbook { get; set; }
        public Window ActiveWindow { get; set; }
    }

    public class Workbook
    {
    }

    public class Window
    {
        public int Hwnd { get; set; }
    }
}

namespace Microsoft.Office.Core
{
    public enum MsoCTPDockPosition { msoCTPDockPositionRight }

    public enum RibbonControlSize { RibbonControlSizeRegular, RibbonControlSizeLarge }
}

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        public event EventHandler Startup;

        public CustomTaskPaneCollection CustomTaskPanes { get; internal set; }

        internal void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
    }

    public class Factory
    {
        internal Ribbon.RibbonFactory RibbonFactory { get; } = new Ribbon.RibbonFactory();

        public Ribbon.RibbonFactory GetRibbonFactory() => RibbonFactory;
    }

    /// <summary>A control docked on the host window under its title.</summary>
    public class CustomTaskPane
    {
        internal Panel Frame { get; } = new Panel { Dock = DockStyle.Right, Width = 250, Visible = false };

        public string Title { get; internal set; }
        public object Window { get; internal set; }
        public bool Visible { get => Frame.Visible; set => Frame.Visible = value; }
        public int Width { get => Frame.Width; set => Frame.Width = value; }
        /// <summary>
        /// Only stored here: the stub's frame stays docked on the right whatever is set, whereas
        /// setting DockPosition on a VSTO task pane moves the pane.
        /// </summary>
        public Core.MsoCTPDockPosition DockPosition { get; set; }
    }

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        private readonly ExcelHost host;
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();

        internal CustomTaskPaneCollection(ExcelHost host)
        {
            this.host = host;
        }

        public int Count => panes.Count;

        public CustomTaskPane this[int index] => panes[index];

        /// <summary>
        /// The window argument is only kept in Window: every pane docks on the one host window,
        /// whereas VSTO ties the pane to that document window.
        /// </summary>
        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var pane = new CustomTaskPane { Title = title, Window = window };
            control.Dock = DockStyle.Fill;
            pane.Frame.Controls.Add(control);
            pane.Frame.Controls.Add(new Label { Text = title, Dock = DockStyle.Top, BackColor = SystemColors.ControlDark });
            panes.Add(pane);
            host.Dock(pane.Frame);
            return pane;
        }

        public bool Remove(CustomTaskPane pane)
        {
            host.Controls.Remove(pane.Frame);
            return panes.Remove(pane);
        }

        public IEnumerator<CustomTaskPane> GetEnumerator() => panes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory : Factory
    {
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public enum RibbonControlIdType { Custom, Office }

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
    }

    public class RibbonComponent
    {
        public string Name { get; set; }
        public string Label { get; set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonTab : RibbonComponent
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public IList<RibbonButton> Items { get; } = new List<RibbonButton>();
    }

    public class RibbonButton : RibbonComponent
    {
        public event RibbonControlEventHandler Click;

        public Core.RibbonControlSize ControlSize { get; set; }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }

        internal void OnClick() => Click?.Invoke(this, new RibbonControlEventArgs());
    }

    public class RibbonFactory
    {
        internal List<RibbonBase> Ribbons { get; } = new List<RibbonBase>();

        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
    }

    public class RibbonBase : System.ComponentModel.Component
    {
        public event RibbonUIEventHandler Load;

        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        internal void OnLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    public class RibbonCollectionBase
    {
        private readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            this.factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase => factory.Ribbons.OfType<T>().FirstOrDefault();
    }
}
