using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;

namespace InterfaceExcelMainFramework
{
    /// <summary>
    /// 小程序主框架接口
    /// </summary>
    public interface IExcelMainFramework
    {
        /// <summary>
        /// 主框架窗格的标题
        /// </summary>
        string FrameworkTitle { get; }

        /// <summary>
        /// 版本号
        /// </summary>
        int Version { get; }

        /// <summary>
        /// Excel程序对象
        /// </summary>
        Application Application { get; set; }

        /// <summary>
        /// 主框架所在的窗格
        /// </summary>
        CustomTaskPaneCollection CustomTaskPanes { get; set; }
    }
}
