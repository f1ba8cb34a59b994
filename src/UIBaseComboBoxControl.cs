/*
 * Wraps a combo-box element in a Windows Forms control and passes its drop-down alignment,
 * position, style, open state and triangle colour straight through to that element. The
 * constructor stores the element and calls OnInitializeComponent, which subscribes to the
 * element's open and close events. Dispose removes those same subscriptions. Each element event is
 * re-raised as this control's own event through a virtual On method.
 */
namespace Renvaren.UIElements.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Renvaren.Drawing;
    using Renvaren.UIElements;

    [Docking(DockingBehavior.Never)]
    public class UIBaseComboBoxControl : UIElementControl
    {
        /// <summary>
        /// The element must be a UIBaseComboBox, because the as-cast yields null otherwise and
        /// subscribing in OnInitializeComponent then fails. That method is virtual and runs here,
        /// so a derived override executes before the derived constructor body.
        /// </summary>
        public UIBaseComboBoxControl(Renvaren.UIElements.UIControl ctrl) : base(ctrl)
        {
            this.m_comboBox = this.UIControl as UIBaseComboBox;
            this.OnInitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Runs only on explicit disposal. A new EventHandler for the same method and target
            // compares equal, so -= removes the delegate added earlier.
            if (disposing)
            {
                this.m_comboBox.DropDown -= new EventHandler(this.m_comboBox_DropDown);
                this.m_comboBox.DropDownClosed -= new EventHandler(this.m_comboBox_DropDownClosed);
            }
            base.Dispose(disposing);
        }        

        /// <summary>
        /// An override that skips the base call leaves the element unsubscribed, and this control's
        /// DropDown and DropDownClosed events then never fire.
        /// </summary>
        protected virtual void OnInitializeComponent()
        {
            this.m_comboBox.DropDown += new EventHandler(this.m_comboBox_DropDown);
            this.m_comboBox.DropDownClosed += new EventHandler(this.m_comboBox_DropDownClosed);
        }

        [Description("Gets or sets the alignment of the drop-down element on the ComboBox control."), Category("DropDown")]
        public DropDownAlign DropDownAlign
        {
            get
            {
                return this.m_comboBox.DropDownAlign;
            }
            set
            {
                // The element is written only when the value differs, so assigning the current
                // alignment again does nothing.
                if (value != this.m_comboBox.DropDownAlign)
                {
                    this.m_comboBox.DropDownAlign = value;
                }
            }

        }

        /// <summary>
        /// The Windows Forms designer finds this by name and writes the alignment into designer
        /// code only when it is not Left. ResetDropDownAlign restores Left through the setter.
        /// </summary>
        protected virtual bool ShouldSerializeDropDownAlign()
        {
            return (this.DropDownAlign != DropDownAlign.Left);
        }

        public virtual void ResetDropDownAlign()
        {
            this.DropDownAlign = DropDownAlign.Left;
        }


        [Description("Gets or sets color of triangle."), Category("Appearance")]
        public Color TriangleColor
        {
            get
            {
                return m_comboBox.TriangleColor;
            }
            set
            {
                m_comboBox.TriangleColor = value;
            }
        }

        [Description("Gets or sets the position of the drop-down on the ComboBox control."), Category("DropDown")]
        public DropDownPosition DropDownPosition
        {
            get
            {
                return this.m_comboBox.DropDownPosition;
            }
            set
            {
                if (value != this.m_comboBox.DropDownPosition)
                {
                    this.m_comboBox.DropDownPosition = value;
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("DropDown")]
        public UIComboBoxStyle DropDownStyle
        {
            get
            {
                // With no element, reads report DropDown and writes are ignored.
                if (m_comboBox == null)
                    return UIComboBoxStyle.DropDown;
                return m_comboBox.DropDownStyle;
            }
            set
            {
                if (m_comboBox != null)
                    m_comboBox.DropDownStyle = value;
            }
        }

        /// <summary>
        /// Same designer pairing as for alignment, with Bottom as the position left out of designer
        /// code.
        /// </summary>
        protected virtual bool ShouldSerializeDropDownPosition()
        {
            return (this.DropDownPosition != DropDownPosition.Bottom);
        }

        public virtual void ResetDropDownPosition()
        {
            this.DropDownPosition = DropDownPosition.Bottom;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DroppedDown
        {
            get
            {
                return this.m_comboBox.DroppedDown;
            }
            set
            {
                this.m_comboBox.DroppedDown = value;
            }
        }

        /// <summary>
        /// Re-raises from this control, so subscribers receive the control, not the element, as
        /// sender.
        /// </summary>
        private void m_comboBox_DropDown(object sender, EventArgs e)
        {
            this.OnDropDown(e);
        }

        /// <summary>
        /// Derived controls can override this to act on opening, with or without calling the base
        /// to notify subscribers.
        /// </summary>
        protected virtual void OnDropDown(EventArgs e)
        {
            if (this.DropDown != null)
            {
                this.DropDown(this, e);
            }
        }

        private void m_comboBox_DropDownClosed(object sender, EventArgs e)
        {
            this.OnDropDownClosed(e);
        }

        protected virtual void OnDropDownClosed(EventArgs e)
        {
            if (this.DropDownClosed != null)
            {
                this.DropDownClosed(this, e);
            }
        }

        /// <summary>
        /// Hides the inherited property from the Properties window, IntelliSense and designer code,
        /// while reads and writes still go to the base.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public bool TouchScrollPostpone
        {
            get { return base.TouchScrollPostpone; }
            set { base.TouchScrollPostpone = value; }
	    }
        

        public event EventHandler DropDown;
        public event EventHandler DropDownClosed;

        /// <summary>
        /// Internal so that derived controls such as UIColorPickerControl can cast it to their own
        /// element type.
        /// </summary>
        internal Renvaren.UIElements.UIBaseComboBox m_comboBox;
    }
}
