/*
 * The drawn piece of the element layer. An element has bounds in its host control's client
 * coordinates, text, font and colours (taken from its parent when not set), and lays itself out
 * and paints itself. Input reaches it through the On* methods; an element that holds others hands
 * them on itself. Invalidate goes up the parents to the root, whose host repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class UIElement : Component
    {
        private UIElement m_parent;
        private Rectangle m_bounds;
        private string m_text = string.Empty;
        private Font m_font;
        private Color m_foreColor;
        private bool m_enabled = true;
        private bool m_visible = true;
        private bool m_focused;
        private int m_layoutSuspended;

        public event EventHandler TextChanged;
        /// <summary>Raised by the root element when it must be repainted.</summary>
        public event EventHandler Invalidated;

        public UIElement()
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElement Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle Bounds
        {
            get { return m_bounds; }
            set
            {
                if (m_bounds != value)
                {
                    m_bounds = value;
                    PerformLayout();
                    Invalidate();
                }
            }
        }

        public virtual string Text
        {
            get { return m_text; }
            set
            {
                value = value ?? string.Empty;
                if (m_text != value)
                {
                    m_text = value;
                    OnTextChanged(EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        public virtual Font Font
        {
            get { return m_font ?? (m_parent != null ? m_parent.Font : Control.DefaultFont); }
            set { m_font = value; PerformLayout(); Invalidate(); }
        }

        public virtual Color ForeColor
        {
            get { return !m_foreColor.IsEmpty ? m_foreColor : (m_parent != null ? m_parent.ForeColor : SystemColors.ControlText); }
            set { m_foreColor = value; Invalidate(); }
        }

        public bool Enabled
        {
            get { return m_enabled && (m_parent == null || m_parent.Enabled); }
            set { m_enabled = value; Invalidate(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Invalidate(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Focused
        {
            get { return m_focused; }
            set { m_focused = value; Invalidate(); }
        }

        public void Invalidate()
        {
            if (m_parent != null)
            {
                m_parent.Invalidate();
            }
            else if (Invalidated != null)
            {
                Invalidated(this, EventArgs.Empty);
            }
        }

        public void SuspendLayout()
        {
            m_layoutSuspended++;
        }

        public void ResumeLayout(bool performLayout)
        {
            if (m_layoutSuspended > 0)
            {
                m_layoutSuspended--;
            }
            if (performLayout)
            {
                PerformLayout();
            }
        }

        /// <summary>Lays the element out unless its layout is suspended.</summary>
        public void PerformLayout()
        {
            if (m_layoutSuspended == 0)
            {
                OnLayout();
            }
        }

        /// <summary>The size the element needs to show all it holds.</summary>
        public virtual Size GetOptimalSize()
        {
            return m_bounds.Size;
        }

        /// <summary>Whether the element takes this key itself rather than the form.</summary>
        public virtual bool IsInputKey(Keys keyData)
        {
            return false;
        }

        protected virtual void OnLayout()
        {
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(this, e);
            }
        }

        public virtual void OnPaint(Graphics g)
        {
        }

        public virtual void OnMouseDown(MouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        public virtual void OnMouseWheel(MouseEventArgs e)
        {
        }

        public virtual void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        public virtual void OnMouseLeave(EventArgs e)
        {
        }

        public virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        public virtual void OnKeyPress(KeyPressEventArgs e)
        {
        }

        public virtual void OnKeyUp(KeyEventArgs e)
        {
        }

        public virtual void OnGotFocus(EventArgs e)
        {
        }

        public virtual void OnLostFocus(EventArgs e)
        {
        }
    }
}
