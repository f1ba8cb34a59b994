/*
 * The base of the list-like elements: a column of cells, one per item, that scrolls by mouse drag
 * (going on after release and slowing by TouchScrollFriction) and by the wheel. Slot k of the
 * column is drawn at SlotOrigin + k * CellHeight - ScrollOffset; a list starts at the top, a
 * roller centres its selected slot and may loop round its items. A click on a cell calls
 * OnItemClick; derived elements decide what selects.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public class UIListView : UIControl
    {
        private object[] m_items = new object[0];
        private int m_selectedIndex = -1;
        private float m_offset;
        private float m_velocity;
        private float m_animationFrom, m_animationTo;
        private int m_animationTime;
        private bool m_animating;
        private Timer m_timer;
        private Stopwatch m_stopwatch = new Stopwatch();
        private int m_touchScrollFriction = 10;
        private Size m_cellMinimumSize = new Size(40, 24);
        private Color m_selectedForeColor = SystemColors.Highlight;
        private UIBrush m_background = new UIBrush(SystemColors.Window);
        private bool m_mouseDown, m_dragging;
        private Point m_downPoint;
        private int m_lastY;
        private long m_lastTime;

        public event EventHandler SelectionChanged;

        public UIListView()
        {
            m_timer = new Timer();
            m_timer.Interval = 15;
            m_timer.Tick += new EventHandler(Timer_Tick);
        }

        /// <summary>The items of the cells; each is shown through GetItemText.</summary>
        public object[] Items
        {
            get { return m_items; }
            set
            {
                m_items = value ?? new object[0];
                if (m_selectedIndex >= m_items.Length)
                {
                    m_selectedIndex = -1;
                }
                ScrollOffset = m_offset;
            }
        }

        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set { SelectItem(value, true, 0); }
        }

        public object SelectedItem
        {
            get { return m_selectedIndex >= 0 ? m_items[m_selectedIndex] : null; }
        }

        public int TouchScrollFriction
        {
            get { return m_touchScrollFriction; }
            set { m_touchScrollFriction = value; }
        }

        public Size CellMinimumSize
        {
            get { return m_cellMinimumSize; }
            set { m_cellMinimumSize = value; PerformLayout(); Invalidate(); }
        }

        public Color SelectedForeColor
        {
            get { return m_selectedForeColor; }
            set { m_selectedForeColor = value; Invalidate(); }
        }

        public UIBrush Background
        {
            get { return m_background; }
            set { m_background = value ?? new UIBrush(); Invalidate(); }
        }

        public virtual int CellHeight
        {
            get { return Math.Max(m_cellMinimumSize.Height, Font.Height + 6); }
        }

        /// <summary>How far the column is scrolled, in pixels; kept within the scroll range.</summary>
        public float ScrollOffset
        {
            get { return m_offset; }
            set
            {
                m_offset = Loop ? value : Math.Max(0, Math.Min(MaxOffset, value));
                Invalidate();
            }
        }

        /// <summary>Selects the item; with ensureVisible the column scrolls to it over animationDelay ms.</summary>
        public void SelectItem(int index, bool ensureVisible, int animationDelay)
        {
            if (index < -1 || index >= m_items.Length)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            if (index >= 0 && ensureVisible)
            {
                ScrollTo(GetOffsetOf(index), animationDelay);
            }
            SetSelectedIndex(index);
        }

        public virtual string GetItemText(int index)
        {
            return Convert.ToString(m_items[index]);
        }

        /// <summary>Scrolls to the offset at once, or over the given time in ms.</summary>
        public void ScrollTo(float offset, int animationTime)
        {
            m_velocity = 0;
            if (animationTime <= 0)
            {
                m_timer.Stop();
                m_animating = false;
                ScrollOffset = offset;
                OnScrollSettled();
                return;
            }
            m_animating = true;
            m_animationFrom = m_offset;
            m_animationTo = offset;
            m_animationTime = animationTime;
            m_stopwatch.Reset();
            m_stopwatch.Start();
            m_timer.Start();
        }

        /// <summary>The area of the cells.</summary>
        protected virtual Rectangle ContentRectangle
        {
            get { return Padding.Deflate(Bounds); }
        }

        protected virtual int SlotOrigin
        {
            get { return ContentRectangle.Top; }
        }

        protected virtual bool Loop
        {
            get { return false; }
        }

        protected virtual float MaxOffset
        {
            get { return Math.Max(0, m_items.Length * CellHeight - ContentRectangle.Height); }
        }

        /// <summary>The offset at which the item is in view.</summary>
        protected virtual float GetOffsetOf(int index)
        {
            int top = index * CellHeight;
            int height = ContentRectangle.Height;
            if (top < m_offset)
            {
                return top;
            }
            return top + CellHeight > m_offset + height ? top + CellHeight - height : m_offset;
        }

        protected void SetSelectedIndex(int index)
        {
            if (m_selectedIndex != index)
            {
                m_selectedIndex = index;
                Invalidate();
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        /// <summary>The item of slot k, or -1 where the slot holds none.</summary>
        protected int ItemOfSlot(int slot)
        {
            int count = m_items.Length;
            if (Loop && count > 0)
            {
                return ((slot % count) + count) % count;
            }
            return slot >= 0 && slot < count ? slot : -1;
        }

        protected int SlotAt(int y)
        {
            return (int)Math.Floor((y - SlotOrigin + m_offset) / CellHeight);
        }

        protected virtual void OnItemClick(int index)
        {
        }

        /// <summary>Called when a drag or a throw has come to rest.</summary>
        protected virtual void OnScrollStopped()
        {
        }

        /// <summary>Called when ScrollTo has reached its offset.</summary>
        protected virtual void OnScrollSettled()
        {
        }

        protected virtual void DrawItem(Graphics g, int index, Rectangle rect, bool selected)
        {
            Color color = !Enabled ? SystemColors.GrayText : selected ? m_selectedForeColor : ForeColor;
            TextRenderer.DrawText(g, GetItemText(index), Font, rect, color,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        public override Size GetOptimalSize()
        {
            int width = m_cellMinimumSize.Width;
            for (int i = 0; i < m_items.Length; i++)
            {
                width = Math.Max(width, TextRenderer.MeasureText(GetItemText(i), Font).Width + 12);
            }
            return new Size(width + Padding.Left + Padding.Right, CellHeight * 5 + Padding.Top + Padding.Bottom);
        }

        public override void OnPaint(Graphics g)
        {
            m_background.Fill(g, Bounds);
            Rectangle area = ContentRectangle;
            Region clip = g.Clip;
            g.SetClip(area, System.Drawing.Drawing2D.CombineMode.Intersect);
            int height = CellHeight;
            for (int slot = SlotAt(area.Top); slot <= SlotAt(area.Bottom); slot++)
            {
                int index = ItemOfSlot(slot);
                if (index >= 0)
                {
                    Rectangle rect = new Rectangle(area.X, (int)Math.Round(SlotOrigin + slot * height - m_offset), area.Width, height);
                    DrawItem(g, index, rect, index == m_selectedIndex);
                }
            }
            g.Clip = clip;
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            m_timer.Stop();
            m_animating = false;
            m_velocity = 0;
            m_mouseDown = true;
            m_dragging = false;
            m_downPoint = e.Location;
            m_lastY = e.Y;
            m_lastTime = Environment.TickCount;
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (!m_mouseDown)
            {
                return;
            }
            if (!m_dragging && Math.Abs(e.Y - m_downPoint.Y) > (TouchScrollPostpone ? 8 : 2))
            {
                m_dragging = true;
            }
            if (m_dragging)
            {
                long now = Environment.TickCount;
                m_velocity = (m_lastY - e.Y) / (float)Math.Max(1, now - m_lastTime);
                ScrollOffset = m_offset + m_lastY - e.Y;
                m_lastY = e.Y;
                m_lastTime = now;
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (!m_mouseDown)
            {
                return;
            }
            m_mouseDown = false;
            if (!m_dragging)
            {
                int index = ItemOfSlot(SlotAt(e.Y));
                if (index >= 0 && ContentRectangle.Contains(e.Location))
                {
                    OnItemClick(index);
                }
            }
            else if (Environment.TickCount - m_lastTime < 100 && Math.Abs(m_velocity) > 0.05f)
            {
                m_stopwatch.Reset();
                m_stopwatch.Start();
                m_timer.Start();
            }
            else
            {
                OnScrollStopped();
            }
        }

        public override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollOffset = m_offset - e.Delta / 120 * CellHeight;
            OnScrollStopped();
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
            if (m_animating)
            {
                float t = Math.Min(1f, m_stopwatch.ElapsedMilliseconds / (float)m_animationTime);
                ScrollOffset = m_animationFrom + (m_animationTo - m_animationFrom) * t;
                if (t >= 1)
                {
                    m_animating = false;
                    m_timer.Stop();
                    OnScrollSettled();
                }
                return;
            }
            // The throw slows by the friction, in percent of its speed per 15 ms.
            float elapsed = m_stopwatch.ElapsedMilliseconds;
            m_stopwatch.Reset();
            m_stopwatch.Start();
            float before = m_offset;
            ScrollOffset = m_offset + m_velocity * elapsed;
            m_velocity *= (float)Math.Pow(1 - Math.Min(100, Math.Max(1, m_touchScrollFriction)) / 100.0, elapsed / 15);
            if (Math.Abs(m_velocity) < 0.05f || m_offset == before)
            {
                m_velocity = 0;
                m_timer.Stop();
                OnScrollStopped();
            }
        }
    }
}
