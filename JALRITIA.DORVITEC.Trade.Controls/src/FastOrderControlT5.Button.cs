/*
 * Defines a private button nested in FastOrderControlT5New that paints two centred captions over
 * the normal button face: TopText sits above a divider line and BottomText below it. Each text and
 * font setter calls Refresh, so any change repaints at once. Value holds an integer price. Setting
 * it posts a TopText update through BeginInvoke, formatted by StringUtils.AsPrice with
 * ContractPriceDecimalPlaces, so the upper caption follows Value on the control's UI thread.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public partial class FastOrderControlT5New
    {
        /// <summary>
        /// 自定义按钮
        /// </summary>
        private class Button : System.Windows.Forms.Button
        {
            /// <summary>
            /// 构造函数
            /// </summary>
            public Button()
            {
                // Double buffering is switched on through both the property and the control
                // styles, so the base face and the two painted captions are drawn off-screen and
                // shown in one step instead of flickering when the price text is refreshed.
                DoubleBuffered = true;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.DoubleBuffer
                    | ControlStyles.OptimizedDoubleBuffer, true);
                this.UpdateStyles();

                // Both caption fonts start as the control's own Font, so OnPaint has a font to
                // measure and draw with even when no TopFont or BottomFont is assigned.
                this.topFont = this.Font;
                this.bottomFont = this.Font;
            }

            /// <summary>
            /// 获取或设置上文本
            /// </summary>
            [DefaultValue(null)]
            public string TopText
            {
                get { return this.topText; }
                set
                {
                    this.topText = value;
                    this.Refresh();
                }
            }

            /// <summary>
            /// 获取或设置上文本字体
            /// </summary>
            public System.Drawing.Font TopFont
            {
                get { return this.topFont; }
                set
                {
                    this.topFont = value;
                    this.Refresh();
                }
            }

            /// <summary>
            /// 获取或设置下文本
            /// </summary>
            [DefaultValue(null)]
            public string BottomText
            {
                get { return this.bottomText; }
                set
                {
                    this.bottomText = value;
                    this.Refresh();
                }
            }

            /// <summary>
            /// 获取或设置下文本字体
            /// </summary>
            public System.Drawing.Font BottomFont
            {
                get { return this.bottomFont; }
                set
                {
                    this.bottomFont = value;
                    this.Refresh();
                }
            }

            /// <summary>
            /// 绘制文本
            /// </summary>
            protected override void OnPaint(PaintEventArgs pevent)
            {
                // The base face, border and any Text are painted first; the two captions and the
                // divider are drawn on top of them.
                base.OnPaint(pevent);
                //绘制上下文本
                SizeF size = pevent.Graphics.MeasureString(this.TopText, this.TopFont);
                // The client height is cut into thirds. The top caption is centred in the first
                // third, offset 2 pixels down, and the divider is drawn at one third plus 1, inset
                // 4 pixels on the left and 5 on the right. With a height of 56 and a 20-pixel-high
                // caption, top is 18.67, the text starts at (18.67 − 20) / 2 + 2 = 1.33, and the
                // line sits at 19.67. Horizontal centring uses Width rather than ClientSize.Width.
                float top = this.ClientSize.Height / 3f;
                var rect = new RectangleF((this.Width - size.Width) / 2.0f,
                    (top - size.Height) / 2.0f + 2.0f,
                    this.ClientSize.Width, top);
                using (var topBrush = new SolidBrush(this.ForeColor))
                {
                    pevent.Graphics.DrawString(this.TopText, this.TopFont, topBrush, rect);
                }

                using (var linePen = new Pen(this.ForeColor))
                {
                    pevent.Graphics.DrawLine(linePen, new PointF(4.0f, top + 1.0f),
                        new PointF(this.ClientSize.Width - 5, top + 1.0f));
                }

                size = pevent.Graphics.MeasureString(this.BottomText, this.BottomFont);
                float top2 = top;
                // The bottom caption is centred in a span 2H/3 tall that starts at the divider.
                // With H 56 and a 22-pixel caption, its y is 18.67 + (37.33 − 22) / 2 + 2 = 28.33,
                // so it sits around the two-thirds line.
                top = 2 * this.ClientSize.Height / 3.0f;
                rect = new RectangleF((this.Width - size.Width) / 2.0f,
                    top2 + (top - size.Height) / 2 + 2, this.ClientSize.Width, top2 + top);
                using (var bottomBrush = new SolidBrush(this.ForeColor))
                {
                    pevent.Graphics.DrawString(this.BottomText, this.BottomFont, bottomBrush, rect);
                }
            }

            private string topText;

            private System.Drawing.Font topFont;

            private string bottomText;

            private System.Drawing.Font bottomFont;

            /// <summary>
            /// 获取或设置合约价格小数点位数
            /// </summary>
            public int ContractPriceDecimalPlaces { get; set; }

            private long? value = null;

            /// <summary>
            /// 获取或设置值
            /// </summary>
            [DefaultValue(null)]
            public long? Value
            {
                get { return this.value; }
                set
                {
                    long? oldvalue = this.value;
                    this.value = value;
                    if (!this.value.HasValue && !oldvalue.HasValue && (this.value.HasValue && oldvalue.HasValue && this.value.Value == oldvalue.Value)) return;
                    // The caption update is posted with BeginInvoke, so a Value set from a worker
                    // thread still changes TopText on the UI thread. BeginInvoke needs the
                    // button's window handle to exist.
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        this.TopText = StringUtils.AsPrice(this.value = value, this.ContractPriceDecimalPlaces);
                    }));
                }
            }
        }
    }
}
