/*
 * A label whose text, shown through TextFormat, moves across it in the AnimationType's direction
 * at AnimationSpeed pixels per minute while the animation runs. Text that has left one edge comes
 * back in from the opposite one. A timer drives the move; the offset is taken from the time passed,
 * so the speed does not depend on the timer's rate.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public enum AnimationType
    {
        RightToLeft,
        LeftToRight,
        BottomToTop,
        TopToBottom
    }

    /// <exclude/>
    public class UIAnimatedLabel : UIControl
    {
        private string m_textFormat = "{0}";
        private AnimationType m_animationType = AnimationType.RightToLeft;
        private int m_animationSpeed = 3000;
        private Timer m_timer;
        private Stopwatch m_stopwatch = new Stopwatch();
        private double m_startOffset;
        private double m_offset;

        public UIAnimatedLabel()
        {
            m_timer = new Timer();
            m_timer.Interval = 40;
            m_timer.Tick += new EventHandler(Timer_Tick);
        }

        public string TextFormat
        {
            get { return m_textFormat; }
            set { m_textFormat = value ?? "{0}"; Invalidate(); }
        }

        public AnimationType AnimationType
        {
            get { return m_animationType; }
            set { m_animationType = value; ResetTextPosition(); }
        }

        public int AnimationSpeed
        {
            get { return m_animationSpeed; }
            set
            {
                m_startOffset = m_offset;
                m_stopwatch.Reset();
                if (m_timer.Enabled)
                {
                    m_stopwatch.Start();
                }
                m_animationSpeed = value;
            }
        }

        public bool AnimationStarted
        {
            get { return m_timer.Enabled; }
        }

        private string DisplayText
        {
            get { return string.Format(m_textFormat, Text); }
        }

        public void ResetTextPosition()
        {
            m_startOffset = 0;
            m_offset = 0;
            m_stopwatch.Reset();
            if (m_timer.Enabled)
            {
                m_stopwatch.Start();
            }
            Invalidate();
        }

        public bool StartAnimation()
        {
            if (m_timer.Enabled)
            {
                return false;
            }
            m_startOffset = m_offset;
            m_stopwatch.Reset();
            m_stopwatch.Start();
            m_timer.Start();
            return true;
        }

        public bool StopAnimation()
        {
            if (!m_timer.Enabled)
            {
                return false;
            }
            m_timer.Stop();
            m_stopwatch.Stop();
            return true;
        }

        public override Size GetOptimalSize()
        {
            Size size = TextRenderer.MeasureText(DisplayText, Font);
            return new Size(size.Width + Padding.Left + Padding.Right, size.Height + Padding.Top + Padding.Bottom);
        }

        public override void OnPaint(Graphics g)
        {
            Rectangle rect = Padding.Deflate(Bounds);
            Size size = TextRenderer.MeasureText(DisplayText, Font);
            bool horizontal = m_animationType == AnimationType.RightToLeft || m_animationType == AnimationType.LeftToRight;
            // The text travels over the area and its own length, then starts again from the other edge.
            int span = horizontal ? rect.Width + size.Width : rect.Height + size.Height;
            int shift = span > 0 ? (int)(m_offset % span) : 0;
            if (shift > (horizontal ? rect.Width : rect.Height))
            {
                shift -= span;
            }
            if (m_animationType == AnimationType.RightToLeft || m_animationType == AnimationType.BottomToTop)
            {
                shift = -shift;
            }
            Point location = horizontal
                ? new Point(rect.X + shift, rect.Y + (rect.Height - size.Height) / 2)
                : new Point(rect.X, rect.Y + shift);
            Region clip = g.Clip;
            g.SetClip(rect);
            TextRenderer.DrawText(g, DisplayText, Font, location, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.NoPrefix);
            g.Clip = clip;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            m_offset = m_startOffset + m_stopwatch.Elapsed.TotalMinutes * m_animationSpeed;
            Invalidate();
        }
    }
}
