/*
 * An element that a UIElementControl hosts: the root of what the control draws. It keeps the
 * padding, the AutoSize flag and the touch scroll setting, and knows the control that hosts it, so
 * that it can show pop-ups and scroll an element into view.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public class UIControl : UIElement
    {
        private Control m_host;
        private Thickness m_padding;
        private bool m_autoSize;
        private bool m_touchScrollPostpone;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Host
        {
            get { return m_host; }
            set { m_host = value; }
        }

        public Thickness Padding
        {
            get { return m_padding; }
            set { m_padding = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>When set, the host takes the element's optimal size.</summary>
        public bool AutoSize
        {
            get { return m_autoSize; }
            set { m_autoSize = value; Invalidate(); }
        }

        /// <summary>When set, a drag starts scrolling only after a short move, so a tap stays a click.</summary>
        public bool TouchScrollPostpone
        {
            get { return m_touchScrollPostpone; }
            set { m_touchScrollPostpone = value; }
        }
    }
}
