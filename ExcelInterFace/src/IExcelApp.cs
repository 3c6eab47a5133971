using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace ExcelInterFace
{
    /// <summary>
    /// 程序插件接口
    /// </summary>
    public interface IExcelApp
    {
        /// <summary>
        /// 变更App标签的委托方法
        /// </summary>
        Action<string> Fun_ChangeAppLabel { get; set; }

        /// <summary>
        /// App固有的名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// App的标签名
        /// </summary>
        string AppLabel { get; set; }

        /// <summary>
        /// App的图标
        /// </summary>
        System.Drawing.Bitmap AppIcon { get; set; }

        /// <summary>
        /// 用于显示的图标源
        /// </summary>
        ImageSource AppIconSource { get; }

        /// <summary>
        /// 是否为内部程序
        /// </summary>
        bool IsInternal { get; set; }

        /// <summary>
        /// App所在的文件夹
        /// </summary>
        string DataDirectory { get; set; }

        /// <summary>
        /// App所在的窗格
        /// </summary>
        CustomTaskPaneCollection CustomTaskPanes { get; set; }

        /// <summary>
        /// 用户账户
        /// </summary>
        string User { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        int AppVersion { get; set; }

        /// <summary>
        /// 更新说明
        /// </summary>
        string UpdateInfo { get; set; }

        /// <summary>
        /// 历史的更新说明
        /// </summary>
        Dictionary<int, string> UpdateInfos { get; set; }

        /// <summary>
        /// 启动程序
        /// </summary>
        /// <param name="excel">Excel程序对象</param>
        /// <param name="workbook">workbook对象</param>
        /// <param name="user2">用户账户</param>
        void Start(Application excel, Workbook workbook, string user2);
    }
}
