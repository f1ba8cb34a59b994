/*
 * A drop-down box: it draws its current value and a triangle, and a click on it, or DroppedDown,
 * opens its drop-down element in a popup below the host control (above it with Top, aligned to
 * its right edge with Right). Choosing in the drop-down, a click outside or DroppedDown = false
 * closes it. The derived pickers give the drop-down element and what the box shows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public enum DropDownAlign
    {
        Left,
        Right
    }

    /// <exclude/>
    public enum DropDownPosition
    {
        Bottom,
        Top
    }

    /// <exclude/>
    public enum UIComboBoxStyle
    {
        DropDown
    }

    /// <exclude/>
    public abstract class UIBaseComboBox : UIControl
    {
        private DropDownAlign m_dropDownAlign = DropDownAlign.Left;
        private DropDownPosition m_dropDownPosition = DropDownPosition.Bottom;
        private UIComboBoxStyle m_dropDownStyle = UIComboBoxStyle.DropDown;
        private Color m_triangleColor = SystemColors.ControlText;
        private bool m_droppedDown;
        private ToolStripDropDown m_popup;
        private ToolStripControlHost m_popupItem;

        public event EventHandler DropDown;
        public event EventHandler DropDownClosed;

        public DropDownAlign DropDownAlign
        {
            get { return m_dropDownAlign; }
            set { m_dropDownAlign = value; }
        }

        public DropDownPosition DropDownPosition
        {
            get { return m_dropDownPosition; }
            set { m_dropDownPosition = value; }
        }

        public UIComboBoxStyle DropDownStyle
        {
            get { return m_dropDownStyle; }
            set { m_dropDownStyle = value; }
        }

        public Color TriangleColor
        {
            get { return m_triangleColor; }
            set { m_triangleColor = value; Invalidate(); }
        }

        /// <summary>Opens or closes the drop-down, raising DropDown or DropDownClosed.</summary>
        public bool DroppedDown
        {
            get { return m_droppedDown; }
            set
            {
                if (value == m_droppedDown)
                {
                    return;
                }
                m_droppedDown = value;
                if (value)
                {
                    ShowPopup();
                    OnDropDown(EventArgs.Empty);
                }
                else
                {
                    m_popup.Close();
                    OnDropDownClosed(EventArgs.Empty);
                }
                Invalidate();
            }
        }

        /// <summary>The element shown in the popup.</summary>
        protected abstract UIControl DropDownElement { get; }

        /// <summary>Draws the current value in the box; by default the Text.</summary>
        protected virtual void DrawValue(Graphics g, Rectangle rect)
        {
            TextRenderer.DrawText(g, Text, Font, rect, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        protected virtual void OnDropDown(EventArgs e)
        {
            if (DropDown != null)
            {
                DropDown(this, e);
            }
        }

        protected virtual void OnDropDownClosed(EventArgs e)
        {
            if (DropDownClosed != null)
            {
                DropDownClosed(this, e);
            }
        }

        public override void OnPaint(Graphics g)
        {
            Rectangle rect = Padding.Deflate(Bounds);
            rect.Width--;
            rect.Height--;
            g.FillRectangle(SystemBrushes.Window, rect);
            g.DrawRectangle(m_droppedDown || Focused ? SystemPens.Highlight : SystemPens.ControlDark, rect);
            int button = Math.Min(rect.Height, 20);
            DrawValue(g, new Rectangle(rect.X + 4, rect.Y, Math.Max(0, rect.Width - button - 4), rect.Height));
            int x = rect.Right - button / 2, y = rect.Y + rect.Height / 2 + 2;
            using (SolidBrush brush = new SolidBrush(m_triangleColor))
            {
                g.FillPolygon(brush, new Point[] { new Point(x - 4, y - 3), new Point(x + 5, y - 3), new Point(x, y + 2) });
            }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DroppedDown = !m_droppedDown;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_popup != null)
            {
                m_popupItem.Dispose();
                m_popup.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ShowPopup()
        {
            if (m_popup == null)
            {
                m_popupItem = new ToolStripControlHost(new UIElementControl(DropDownElement));
                m_popupItem.AutoSize = false;
                m_popupItem.ControlAlign = ContentAlignment.TopLeft;
                m_popupItem.Margin = System.Windows.Forms.Padding.Empty;
                m_popup = new ToolStripDropDown();
                m_popup.Padding = System.Windows.Forms.Padding.Empty;
                m_popup.Items.Add(m_popupItem);
                m_popup.Closing += new ToolStripDropDownClosingEventHandler(Popup_Closing);
                m_popup.Closed += new ToolStripDropDownClosedEventHandler(Popup_Closed);
            }
            Size size = DropDownElement.GetOptimalSize();
            size.Width = Math.Max(size.Width, Bounds.Width);
            m_popupItem.Size = size;
            m_popupItem.Font = Font;
            m_popup.Show(Host, new Point(m_dropDownAlign == DropDownAlign.Right ? Bounds.Right - size.Width : Bounds.X,
                m_dropDownPosition == DropDownPosition.Top ? Bounds.Y - m_popup.Height : Bounds.Bottom));
        }

        /// <summary>A click on the box itself is left to OnMouseDown, which closes the popup.</summary>
        private void Popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked
                && Host.RectangleToScreen(Bounds).Contains(Control.MousePosition))
            {
                e.Cancel = true;
            }
        }

        private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            DroppedDown = false;
        }
    }
}
