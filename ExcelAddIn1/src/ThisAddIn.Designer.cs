namespace ExcelAddIn1
{
    /// <summary>
    /// Created by the host (the VSTO runtime) with its factory and its Excel application.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Excel.Application Application;

        public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, Microsoft.Office.Interop.Excel.Application application)
        {
            this.Application = application;
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            this.InternalStartup();
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn { get; set; }

        internal static Microsoft.Office.Tools.Excel.ApplicationFactory Factory { get; set; }
    }
}
