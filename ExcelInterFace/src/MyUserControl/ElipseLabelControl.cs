/*
 * Label that paints its outline and clips its visible and clickable area to the ellipse inscribed
 * in its bounds, using the region helper shared with the rounded-corner label; if painting throws,
 * it falls back to plain label painting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ExcelInterFace.MyUserControl
{
    /// <summary>
    /// 椭圆标签
    /// </summary>
    public class ElipseLabelControl : Label
    {

        #region 重写控件是椭圆画法        
        /// <summary>
        /// 重写使控件是椭圆
        /// </summary>            
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
                using (GraphicsPath gp = new GraphicsPath())//新建一个Paint画布对象                 
                using (Pen pen = new Pen(BackColor))
                {
                    gp.AddEllipse(0, 0, Width, Height);//规定画布范围为椭圆形                 
                    e.Graphics.DrawEllipse(pen, 0, 0, Width, Height);//按对象椭圆轨迹开始绘制.Pen对象定义绘制线条的颜色 等                   
                    // The ellipse follows the current Width and Height, so after a resize the
                    // region is rebuilt on the next paint.
                    RadiusLabelControl.SetRegion(this, gp, e.Graphics);//关联窗口，实施显示
                }
            }
            catch (System.Exception)
            {
                base.OnPaint(e);
            }
        }
        #endregion
    }
}
