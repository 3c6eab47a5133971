/*
 * Label that can round its corners. Each paint builds a rounded path from the current size, draws
 * it in the back color, and clips the control's region to it through a helper that the ellipse
 * label also uses.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ExcelInterFace.MyUserControl
{
    /// <summary>
    /// 圆角区域
    /// </summary>
    public class RadiusLabelControl : Label
    {
        #region 圆角
        /// <summary>
        /// Zero or below leaves the label as an ordinary rectangle, because OnPaint returns before
        /// any path or region is made.
        /// </summary>
        [Browsable(true)]
        [Description("圆角")]
        [Category("圆角")]
        [DefaultValue(0)]
        public int BorderRadius
        {
            get;
            set;
        }
        #endregion
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
                if (BorderRadius <= 0) return;
                using (GraphicsPath gp = DrawRoundRect(0, 0, this.Width, this.Height, BorderRadius))
                using (Pen pen = new Pen(this.BackColor))
                {
                    Graphics g = e.Graphics;
                    //绘制控件平滑边框
                    g.SmoothingMode = SmoothingMode.AntiAlias;//指定消除锯齿的呈现。
                    g.DrawPath(pen, gp);
                    SetRegion(this, gp, g);
                }
            }
            catch (System.Exception)
            {
                base.OnPaint(e);
            }
        }

        /// <summary>
        /// Fills a rounded rectangle with a top-to-bottom gradient. When cusp is set, it first
        /// fills a pointer on the right edge: points at Width−12 with Y+10 and Y+30, and the tip at
        /// Width with Y+20, a triangle 12 px wide and 20 px tall.
        /// </summary>
        private void Draw(Rectangle rectangle, Graphics g, int _radius, bool cusp, Color begin_color, Color end_color)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            var brush = new LinearGradientBrush(rectangle, begin_color, end_color, LinearGradientMode.Vertical);//新建一个膜式画刷 用于渐变
            if (cusp)
            {
                //创建一个新的画笔，并指定三个坐标点形成一个三角并用指定的画刷进行填充

                PointF start = new PointF(rectangle.Width - 12, rectangle.Y + 10);
                PointF end = new PointF(rectangle.Width - 12, rectangle.Y + 30);
                PointF cr = new PointF(rectangle.Width, rectangle.Y + 20);

                PointF[] points = new PointF[3] { start, end, cr };
                g.FillPolygon(brush, points);
            }
            g.FillPath(brush, DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height, _radius));  //填充圆角矩形


        }
        /// <summary>
        /// 设置控件区域；区域不变时不再设置，设置区域会重绘控件
        /// </summary>
        internal static void SetRegion(Control control, GraphicsPath gp, Graphics g)
        {
            var region = new Region(gp);
            // Region equality is tested against the given Graphics. When nothing changed, the new
            // region is thrown away, so the control keeps and owns its current one.
            if (control.Region != null && control.Region.Equals(region, g))
            {
                region.Dispose();
            }
            else
            {
                // The old region is disposed before the control takes over the new one.
                control.Region?.Dispose();
                control.Region = region;
            }
        }

        /// <summary>
        /// 创建圆角矩形
        /// </summary>
        /// <param name="x">矩形的左侧坐标</param>
        /// <param name="y">矩形的上方坐标</param>
        /// <param name="width">矩形宽度</param>
        /// <param name="height">矩形高度</param>
        /// <param name="radius">圆角半径</param>
        /// <returns></returns>
        public static GraphicsPath DrawRoundRect(int x, int y, int width, int height, int radius)
        {
            // radius is used as the side of each arc's bounding square, so the visible corner
            // radius is half of it. For width 100, height 40 and radius 10, the arcs sit in 10×10
            // boxes at (0,0), (90,0), (90,30) and (0,30). The right and bottom arcs are placed
            // from width and height alone, which matches the rectangle when x and y are 0, as
            // OnPaint passes.
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(x, y, radius, radius, 180, 90);//左上角
            gp.AddArc(width - radius, y, radius, radius, 270, 90);//右上角
            gp.AddArc(width - radius, height - radius, radius, radius, 0, 90);//右下角
            gp.AddArc(x, height - radius, radius, radius, 90, 90);//左下角
            // Joins the four arcs with straight edges into one closed outline.
            gp.CloseAllFigures();
            return gp;
        }
    }
}
