/*
 * An element whose content may outgrow it. A drag past TouchScrollSensitivity pixels or the wheel
 * scrolls it, gliding on after release slowed by TouchScrollFriction percent a tick; on BounceMode's
 * axes it springs back from the edges. A press that does not drag is handed to OnTap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public enum BounceMode
    {
        /// <summary>
        /// Bounces compares the numeric value with axis + 1, so Horizontal must stay 1 (axis 0) and
        /// Vertical 2 (axis 1).
        /// </summary>
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <exclude/>
    public class UIScrollView : UIControl
    {
        /// <summary>
        /// Percent of the glide speed lost each tick: 10 keeps 90% of the speed.
        /// </summary>
        private int m_friction = 10;
        /// <summary>
        /// How far, as |dx| + |dy| in pixels, the pointer must move from the press before it counts
        /// as a drag.
        /// </summary>
        private int m_sensitivity = 4;
        private BounceMode m_bounceMode = BounceMode.Vertical;
        private bool m_autoHide = true;
        private ScrollBars m_scrollBars = ScrollBars.Both;
        private int m_hSize = 6;
        private int m_vSize = 6;
        /// <summary>
        /// Scroll offsets, index 0 horizontal and 1 vertical, kept as doubles so fractional glide
        /// steps add up; while bouncing they may lie outside 0..MaxOffset.
        /// </summary>
        private double[] m_pos = new double[2];
        /// <summary>
        /// Glide speed in pixels per tick, set from the last drag step.
        /// </summary>
        private double[] m_vel = new double[2];
        private bool m_pressed;
        private bool m_dragging;
        private Point m_down;
        private Point m_last;
        /// <summary>
        /// Ticks left before the scroll bars hide; at 0 with AutoHideScrollers nothing is painted.
        /// </summary>
        private int m_showTicks;
        private Timer m_timer;

        public UIScrollView()
        {
            m_timer = new Timer();
            // A Windows Forms Timer interval in milliseconds; the timer runs only after Scrolled
            // starts it.
            m_timer.Interval = 20;
            m_timer.Tick += new EventHandler(Timer_Tick);
        }

        public int TouchScrollFriction
        {
            get { return m_friction; }
            set { m_friction = value; }
        }

        public int TouchScrollSensitivity
        {
            get { return m_sensitivity; }
            set { m_sensitivity = value; }
        }

        public BounceMode BounceMode
        {
            get { return m_bounceMode; }
            set { m_bounceMode = value; }
        }

        public bool AutoHideScrollers
        {
            get { return m_autoHide; }
            set { m_autoHide = value; Invalidate(); }
        }

        public ScrollBars ScrollBarsVisibility
        {
            get { return m_scrollBars; }
            set { m_scrollBars = value; Invalidate(); }
        }

        public int HorizontalScrollBarSize
        {
            get { return m_hSize; }
            set { m_hSize = value; Invalidate(); }
        }

        public int VerticalScrollBarSize
        {
            get { return m_vSize; }
            set { m_vSize = value; Invalidate(); }
        }

        protected Point ScrollOffset
        {
            // The offset rounded to whole pixels.
            get { return new Point((int)Math.Round(m_pos[0]), (int)Math.Round(m_pos[1])); }
        }

        protected Rectangle Viewport
        {
            get { return Padding.Deflate(Bounds); }
        }

        protected virtual Size GetContentSize()
        {
            // Empty by default, so MaxOffset is 0 on both axes and nothing scrolls.
            return Size.Empty;
        }

        protected virtual void OnTap(MouseEventArgs e)
        {
        }

        protected void ScrollTo(Point offset)
        {
            // Clamped with no bounce; stopping the velocity ends any glide, and the timer is not
            // started, so the bars do not appear.
            m_pos[0] = Clamp(0, offset.X);
            m_pos[1] = Clamp(1, offset.Y);
            m_vel[0] = m_vel[1] = 0;
            Invalidate();
        }

        protected void ScrollIntoView(Rectangle rect)
        {
            Rectangle v = Viewport;
            Point p = ScrollOffset;
            // Into gives the shift per axis. Rect 50..120 in view 0..100 shifts by Min(20, 50) =
            // 20; rect -30..10 shifts by -30; a rect larger than the view, 20..150, shifts by
            // Min(50, 20) = 20, bringing its start into line with the view.
            ScrollTo(new Point(p.X + Into(rect.Left, rect.Right, v.Left, v.Right), p.Y + Into(rect.Top, rect.Bottom, v.Top, v.Bottom)));
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            m_pressed = true;
            m_dragging = false;
            m_down = m_last = e.Location;
            // A press stops any glide in progress.
            m_vel[0] = m_vel[1] = 0;
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            // Moves are ignored until the press leaves the sensitivity distance; once dragging,
            // every move counts.
            if (!m_pressed || (!m_dragging && Math.Abs(e.X - m_down.X) + Math.Abs(e.Y - m_down.Y) <= m_sensitivity))
            {
                return;
            }
            m_dragging = true;
            // Moving the pointer up or left raises the offset, so the content follows the pointer.
            double[] delta = { m_last.X - e.X, m_last.Y - e.Y };
            for (int i = 0; i < 2; i++)
            {
                double p = m_pos[i] + delta[i];
                // Past an edge, a bouncing axis moves at half rate, stretching beyond the limit;
                // any other axis is held at the limit.
                if (p != Clamp(i, p))
                {
                    p = Bounces(i) ? m_pos[i] + delta[i] / 2 : Clamp(i, p);
                }
                m_pos[i] = p;
                // The last step becomes the speed the content glides with after release.
                m_vel[i] = delta[i];
            }
            m_last = e.Location;
            Scrolled();
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (!m_pressed)
            {
                return;
            }
            m_pressed = false;
            if (m_dragging)
            {
                // Starting the timer lets the content glide on at the last drag speed.
                Scrolled();
            }
            else
            {
                // A press that never passed the sensitivity distance is a tap.
                OnTap(e);
            }
        }

        public override void OnMouseWheel(MouseEventArgs e)
        {
            // Only the vertical axis, clamped with no bounce; a standard notch of 120 scrolls 60
            // pixels.
            m_pos[1] = Clamp(1, m_pos[1] - e.Delta / 2);
            Scrolled();
        }

        public override void OnPaint(Graphics g)
        {
            // With auto-hide, the bars show only while the countdown runs.
            if (m_autoHide && m_showTicks == 0)
            {
                return;
            }
            Rectangle v = Viewport;
            Size content = GetContentSize();
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(128, Color.Gray)))
            {
                if ((m_scrollBars & ScrollBars.Vertical) != 0 && content.Height > v.Height)
                {
                    // The thumb is as long as the visible fraction, and its top maps offsets
                    // 0..max onto 0..(view - thumb): view 100 and content 400 give a thumb of 25,
                    // and offset 150 of 300 puts it 37 pixels down.
                    int length = v.Height * v.Height / content.Height;
                    g.FillRectangle(brush, v.Right - m_vSize, v.Top + (int)(m_pos[1] * (v.Height - length) / (content.Height - v.Height)), m_vSize, length);
                }
                if ((m_scrollBars & ScrollBars.Horizontal) != 0 && content.Width > v.Width)
                {
                    int length = v.Width * v.Width / content.Width;
                    g.FillRectangle(brush, v.Left + (int)(m_pos[0] * (v.Width - length) / (content.Width - v.Width)), v.Bottom - m_hSize, length, m_hSize);
                }
            }
        }

        private static int Into(int low, int high, int viewLow, int viewHigh)
        {
            // A start past the view's low edge, or a far side past its high edge, gives the shift
            // that brings it in; a negative result scrolls back, and 0 means it is already in
            // view.
            return high > viewHigh ? Math.Min(high - viewHigh, low - viewLow) : Math.Min(0, low - viewLow);
        }

        private int MaxOffset(int axis)
        {
            Size content = GetContentSize();
            Rectangle v = Viewport;
            // Never negative, so content smaller than the viewport cannot scroll.
            return Math.Max(0, axis == 0 ? content.Width - v.Width : content.Height - v.Height);
        }

        private double Clamp(int axis, double p)
        {
            return Math.Max(0, Math.Min(MaxOffset(axis), p));
        }

        private bool Bounces(int axis)
        {
            return m_bounceMode == BounceMode.Both || (int)m_bounceMode == axis + 1;
        }

        private void Scrolled()
        {
            m_showTicks = 25;
            m_timer.Start();
            Invalidate();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            bool moving = false;
            // No axis moves while pressed; the pointer holds the content.
            for (int i = 0; i < 2 && !m_pressed; i++)
            {
                m_pos[i] += m_vel[i];
                // Speed decays by the friction each tick and is dropped to 0 below half a pixel:
                // 10 at friction 10 gives 9, then 8.1, and so on.
                m_vel[i] = Math.Abs(m_vel[i]) < 0.5 ? 0 : m_vel[i] * (100 - m_friction) / 100;
                double c = Clamp(i, m_pos[i]);
                // Beyond the edge on a bouncing axis, the speed is halved and the offset moves a
                // quarter of the way back, snapping to the edge within 1 pixel: 40 over becomes
                // 30, then 22.5, and so on.
                if (c != m_pos[i] && Bounces(i))
                {
                    m_vel[i] /= 2;
                    m_pos[i] = Math.Abs(c - m_pos[i]) < 1 ? c : m_pos[i] + (c - m_pos[i]) / 4;
                }
                else if (c != m_pos[i])
                {
                    // A non-bouncing axis stops dead at the edge.
                    m_pos[i] = c;
                    m_vel[i] = 0;
                }
                moving |= m_vel[i] != 0 || m_pos[i] != c;
            }
            // The bars stay at full countdown while anything moves or is pressed, then hide after
            // 25 more ticks, about half a second.
            m_showTicks = moving || m_pressed ? 25 : m_showTicks - 1;
            if (m_showTicks <= 0)
            {
                m_showTicks = 0;
                m_timer.Stop();
            }
            Invalidate();
        }
    }
}
