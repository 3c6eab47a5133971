/*
 * Names the two host programs, Microsoft Excel and WPS, as enum values.
 */
namespace ExcelAddIn1.Models
{
    /// <summary>
    /// 宿主程序类型
    /// </summary>
    public enum MiniAppType
    {
        /// <summary>
        /// With no explicit values, MicrosoftExcel is 0 and the default.
        /// </summary>
        MicrosoftExcel,
        WPSExcel,
    }
}
