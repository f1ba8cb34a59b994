/*
 * A push button element: its text centred on a raised face that looks pushed while the mouse is
 * down on it. The element holding it places it, hands it the mouse and decides what a click does.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public class UIButton : UIElement
    {
        private bool m_pressed;

        public override Size GetOptimalSize()
        {
            Size size = TextRenderer.MeasureText(Text, Font);
            return new Size(size.Width + 10, size.Height + 6);
        }

        public override void OnPaint(Graphics g)
        {
            ControlPaint.DrawButton(g, Bounds, m_pressed ? ButtonState.Pushed : ButtonState.Normal);
            TextRenderer.DrawText(g, Text, Font, Bounds, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            m_pressed = true;
            Invalidate();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            m_pressed = false;
            Invalidate();
        }
    }
}
