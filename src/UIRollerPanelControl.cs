/*
 * Hosts a UIRollerPanel, a panel holding several rollers, as a Windows Forms control. Both
 * constructors keep a typed reference to the panel in m_rollerPanel; it is the same object given
 * to the UIElementControl base. The properties forward the roller collection, sizing, touch
 * scrolling, title styling and selection colour to that panel, and SelectionChanged forwards
 * handler add and remove to the panel's event. A group of inherited background and padding members
 * is redeclared only to hide them from the property grid and from generated designer code; they
 * still read and write the base values.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Design;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UIElements.Controls
{
	/// <exclude/>
	[System.ComponentModel.Designer(typeof(Renvaren.UIElements.Controls.Design.UIRollerPanelControlDesigner), typeof(System.ComponentModel.Design.IDesigner))]
    [System.Windows.Forms.Docking(System.Windows.Forms.DockingBehavior.Never)]
    public class UIRollerPanelControl : UIElementControl
    {
        /// <summary>
        /// Internal so derived controls in this assembly can cast it to their own panel type, as
        /// the date-time control does. It is assigned only in the constructors.
        /// </summary>
        internal UIRollerPanel m_rollerPanel;

		/// <summary>
		/// For subclasses that supply a specialised panel. The same object goes to the base and
		/// into the typed field, so both always refer to one element.
		/// </summary>
		internal UIRollerPanelControl(UIRollerPanel ctrl)
			: base(ctrl)
		{
			m_rollerPanel = ctrl;
		}

        
        /// <exclude/>
        public UIRollerPanelControl()
            : base(new UIRollerPanel())
		{
			// Reads the element back through the base's UIControl property and casts it, which
			// relies on UIControl returning the UIRollerPanel just passed to the base.
			m_rollerPanel=(UIRollerPanel)UIControl;
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UIRollerPanel RollerPanel
        {
            get
            {
                return this.m_rollerPanel;
            }
        }

		/// <exclude/>
        [Category("Roller")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIRollerPanel.UIRollerCollection Rollers 
		{
			// Getter only. Content serialization makes generated designer code add rollers to this
			// existing collection instead of assigning a new one.
			get
			{
				return m_rollerPanel.Rollers;
			}
		}

		/// <exclude/>
		[Category("Layout")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Use optimal control size. Size property is ignored.")]
		public override bool AutoSize 
		{
			// The flag is stored on the panel, not on the base control, so the panel decides the
			// control's optimal size.
			get
			{
				return m_rollerPanel.AutoSize;
			}
			set
			{
                m_rollerPanel.AutoSize = value;
			}
		}

	    [Category("Scrollbars"), Description("Specifies the physical friction that influences the speed of scrolling (Default is 10).")]
		public int TouchScrollFriction
		{
			get
			{
                return m_rollerPanel.TouchScrollFriction;
			}
			set
			{
                // Passed on as is; this property does no range checking, so any limits belong to
                // the panel.
                m_rollerPanel.TouchScrollFriction = value;
			}
		}

        
		/// <exclude/>
		[Category("Appearance - Roller Titles"), Description("Show or hide roller's title")]
		public bool ShowRollerTitles
		{
			get
			{
				return m_rollerPanel.ShowRollerTitles;
			}
			set
			{
				m_rollerPanel.ShowRollerTitles = value;
			}
		}
		
		/// <exclude/>
		[Category("Appearance - Roller Titles"), Description("Set roller's title background color.")]
		public Color TitleBackColor
		{
			get
			{
				return m_rollerPanel.TitleBackColor;
			}
			set
			{
                m_rollerPanel.TitleBackColor = value;
			}
		}
		
		/// <exclude/>
		[Category("Appearance - Roller Titles"), Description("Set roller's title fore color.")]
		public Color TitleForeColor
		{
			get
			{
				return m_rollerPanel.TitleForeColor;
			}
			set
			{
				m_rollerPanel.TitleForeColor = value;
			}
		}
		
		/// <exclude/>
		[Category("Appearance - Roller Titles"), Description("Set roller's title font.")]
		public Font TitleFont
		{
			get
			{
				return m_rollerPanel.TitleFont;
			}
			set
			{
				m_rollerPanel.TitleFont = value;
			}
		}

	    /// <exclude/>
        [Category("Appearance - Roller"), Description("Get or set appearance of the roller background.")]
        public UIBrush RollerBackground
	    {
            get { return m_rollerPanel.RollerBackground; }
            set { m_rollerPanel.RollerBackground = value; }
	    }

		/// <exclude/>
		[Category("Appearance - Roller")]
		[Description("Sets touch picker's selection text color.")]
		public Color SelectedForeColor
		{
			get
			{
				return m_rollerPanel.SelectedForeColor;
			}
			set
			{
				m_rollerPanel.SelectedForeColor = value;
			}
		}

        /// <exclude/>
        [Category("Roller")]
        public Size CellMinimumSize
        {
            get { return m_rollerPanel.CellMinimumSize; }
            set { m_rollerPanel.CellMinimumSize = value; }
        }

		/// <exclude/>
	    public event EventHandler SelectionChanged
	    {
	        // Handlers are attached to the panel's event, so the sender they receive is whatever
	        // the panel passes, not necessarily this control.
	        add { m_rollerPanel.SelectionChanged += value; }
			remove { m_rollerPanel.SelectionChanged -= value; }
	    }


		/// <exclude/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			// Overridden only to hide BackColor from the grid and from serialization; the
			// behaviour is the base's.
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Declared with new rather than override, so calls through a base-typed reference reach
		/// the base member directly. Both paths read the same base value.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public new GradientColor BackgroundGradient
		{
			get
			{
				return base.BackgroundGradient;
			}
			set
			{
				base.BackgroundGradient = value;
			}
		}

		/// <exclude/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		/// <exclude/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ImageLayout BackgroundImageLayout
		{
			get
			{
				return base.BackgroundImageLayout;
			}
			set
			{
				base.BackgroundImageLayout = value;
			}
		}

		/// <exclude/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ImageBrushProperties BackgroundImageProperties
		{
			get
			{
				return base.BackgroundImageProperties;
			}
			set
			{
				base.BackgroundImageProperties = value;
			}
		}

		/// <exclude/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new UIBrush DisabledBackground
		{
			// Only a getter is redeclared, so through this type the brush can be read but not
			// replaced.
			get
			{
				return base.DisabledBackground;
			}
		}

		/// <exclude/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new UIBrush FocusedBackground
		{
			get
			{
				return base.FocusedBackground;
			}
		}

		/// <exclude/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Thickness Padding
		{
			// Hidden like the background members. It still reads and writes the base padding.
			get
			{
				return base.Padding;
			}
			set
			{
				base.Padding = value;
			}
		}


	}
}
