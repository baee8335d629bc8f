/*
 * Draws the progress bar by hand: the UserPaint style set in the constructor stops native
 * painting, so OnPaint draws the track, then a fill sized from Value over Maximum inside a 3-pixel
 * inset, then centred text. DisplayStyle picks the text, either Value with a percent sign or
 * CustomText.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CymeFen
{
    public enum ProgressBarDisplayText
    {
        Percentage,
        CustomText
    }

    class CustomProgressBar : ProgressBar
    {
        public ProgressBarDisplayText DisplayStyle { get; set; }

        public string CustomText { get; set; }

        public CustomProgressBar()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rectangle = ClientRectangle;
            Graphics graphics = e.Graphics;
            ProgressBarRenderer.DrawHorizontalBar(graphics, rectangle);

            rectangle.Inflate(-3, -3);

            if (Value > 0)
            {
                // The fill width scales the inset width by Value/Maximum. For example, an inset
                // width of 408 with Value 25 and Maximum 100 gives 0.25 × 408 = 102 pixels.
                Rectangle fillRectangle = new Rectangle(rectangle.X, rectangle.Y, (int)Math.Round(((float)Value / Maximum) * rectangle.Width), rectangle.Height);
                ProgressBarRenderer.DrawHorizontalChunks(graphics, fillRectangle);
            }

            // The percentage is Value itself, so it matches the fill fraction only when Maximum is
            // 100.
            string text = DisplayStyle == ProgressBarDisplayText.Percentage ? Value.ToString() + '%' : CustomText;

            using (Font font = new Font(FontFamily.GenericSerif, 10F))
            {
                SizeF textSize = graphics.MeasureString(text, font);

                Point location = new Point(Convert.ToInt32((this.Width / 2) - textSize.Width / 2), Convert.ToInt32(this.Height / 2 - textSize.Height / 2));

                graphics.DrawString(text, font, Brushes.Black, location);
            }
        }
    }
}
