/*
 * Puts a date-and-time roller panel on a form. Each constructor passes a new UIDateTimeRoller to
 * the protected panel-control constructor and applies any format settings. Only then does it call
 * InitializeComponent, which runs the roller's own setup while element layout is suspended. The
 * properties forward format, date range, value, minute step and special day colours to the roller.
 * The inherited Rollers collection is redeclared as hidden, so the designer neither shows nor
 * serializes the rollers of this control.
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

namespace Renvaren.UIElements.Controls {
    /// <exclude/>
    [System.ComponentModel.Designer(typeof(Renvaren.UIElements.Controls.Design.UIRollerBaseDesigner), typeof(System.ComponentModel.Design.IDesigner))]
	public class UIDateTimeRollerControl : UIRollerPanelControl 
	{
        /// <exclude/>
        public UIDateTimeRollerControl()
            : base(new UIDateTimeRoller())
        {
			// No format is applied, so setup runs with the roller's own defaults.
			InitializeComponent();
		}

        /// <exclude/>
        public UIDateTimeRollerControl(DateTimePickerFormat format)
            : base(new UIDateTimeRoller())
        {
            ((UIDateTimeRoller)m_rollerPanel).Format = format;
			// The format is assigned before InitializeComponent so that the roller's setup runs
			// with it.
			InitializeComponent();
		}

        /// <exclude/>
        public UIDateTimeRollerControl(string customFormat)
            : base(new UIDateTimeRoller())
        {
            ((UIDateTimeRoller)m_rollerPanel).Format = DateTimePickerFormat.Custom;
            ((UIDateTimeRoller)m_rollerPanel).CustomFormat = customFormat;
			// Format is switched to Custom together with the custom string, both before setup.
			InitializeComponent();
		}

        /// <exclude/>
		public UIDateTimeRollerControl(string customFormat, bool enableDayMonthRoller)
            : base(new UIDateTimeRoller())
        {
            // Typed local for the panel, used for the range, flag and format assignments below.
            UIDateTimeRoller roller = (UIDateTimeRoller)m_rollerPanel;
            if (enableDayMonthRoller)
            {
                // Uses local time. The DateTime built below keeps only the date, so the range is
                // anchored at midnight of today.
                System.DateTime today = System.DateTime.Now;
                roller.MinDate = new System.DateTime(today.Year, today.Month, today.Day);
                // MinDate is set to today's midnight first only to anchor this value. With today
                // as D, MaxDate becomes D plus 182 days, and the next line moves MinDate to D plus
                // 182 minus 365, which is D minus 183 days: a 365-day window around today.
                roller.MaxDate = roller.MinDate.AddDays(182);
                roller.MinDate = roller.MaxDate.AddDays(-365);
            }
            // The merge flag is assigned whether it is true or false, and before the format, so
            // the custom format below is applied with the flag already in place.
            roller.EnableMergedDayMonthRoller = enableDayMonthRoller;
            roller.Format = DateTimePickerFormat.Custom;
            roller.CustomFormat = customFormat;
            InitializeComponent();
        }

		/// <summary>
		/// Brackets the roller's own setup in suspended element layout, so the changes it makes are
		/// laid out together when layout resumes rather than one at a time.
		/// </summary>
		protected void InitializeComponent()
		{
			this.SuspendElementLayout();
			((UIDateTimeRoller)m_rollerPanel).InitializeComponent();
			this.ResumeElementLayout(true);
		}

        /// <summary>
        /// Looks up the roller for one kind of date or time value on the panel. What comes back
        /// when the current format has no such part is decided by the panel.
        /// </summary>
        public UIDateTimeValueRoller GetDateTimeRoller(DateTimeValueType type)
        {
            return ((UIDateTimeRoller)m_rollerPanel).GetDateTimeRoller(type);
        }


		/// <exclude/>
		[Category("DateTime Settings"), Description("Format of the date displayed in the control.")]
		public DateTimePickerFormat Format
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).Format;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).Format = value;
			}
		}

		/// <exclude/>
		[Category("DateTime Settings"), Description("The custom format string used to format the date and/or time displayed in the control."), Localizable(true), RefreshProperties(RefreshProperties.All), DefaultValue("")]
		public string CustomFormat
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).CustomFormat;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).CustomFormat = value;
			}
        }

        /// <summary>
        /// Only the flag is stored here. Whether the format qualifies for merging is checked by the
        /// roller.
        /// </summary>
        [Category("DateTime Settings"), Description("If format contains \"...M d...\" or \"...d M...\", day and month will be displayed as one single roller.")]
        public bool EnableMergedDayMonthRoller
        {
            get { return ((UIDateTimeRoller)m_rollerPanel).EnableMergedDayMonthRoller; }
            set { ((UIDateTimeRoller)m_rollerPanel).EnableMergedDayMonthRoller = value; }
        }
       

		/// <exclude/>
		[Category("DateTime Settings"), Description("Maximum date and time that can be selected in the control.")]
		public DateTime MaxDate
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).MaxDate;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).MaxDate = value;
			}
		}

		/// <exclude/>
		[Category("DateTime Settings"), Description("Minimum date and time that can be selected in the control.")]
		public DateTime MinDate
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).MinDate;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).MinDate = value;
			}
		}

		/// <exclude/>
		[Category("DateTime Settings"), Description("Select date/time value.")]
		public DateTime Value
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).Value;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).Value = value;
			}
		}

		/// <exclude/>
		[Category("DateTime Settings")]
		public DateTime DefaultValue
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).DefaultValue;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).DefaultValue = value;
			}
        }

		/// <exclude/>
		[Category("DateTime Settings")]
		public int MinuteInterval
		{
			get
			{
				// Forwarded without validation; any limits on the step belong to the roller.
				return ((UIDateTimeRoller)m_rollerPanel).MinuteInterval;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).MinuteInterval = value;
			}
		}

		/// <exclude/>
		[Category("Appearance - Special Colors"), Description("Actual text color. (e.g.: Today's color).")]
		public Color DefaultValueColor
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).DefaultValueColor;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).DefaultValueColor = value;
			}
		}

		/// <exclude/>
		[Category("Appearance - Special Colors"), Description("Saturday color for day roller.")]
		public Color SaturdayColor
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).SaturdayColor;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).SaturdayColor = value;
			}
		}

		/// <exclude/>
		[Category("Appearance - Special Colors"), Description("Sunday color for day roller.")]
		public Color SundayColor
		{
			get
			{
				return ((UIDateTimeRoller)m_rollerPanel).SundayColor;
			}
			set
			{
				((UIDateTimeRoller)m_rollerPanel).SundayColor = value;
			}
		}

		/// <exclude/>
		public void Set(DateTime tm, int animationTime)
		{
			((UIDateTimeRoller)m_rollerPanel).Set(tm, animationTime);
		}
		

		/// <exclude/>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new UIRollerPanel.UIRollerCollection Rollers
		{
			get
			{
				// Returns the same collection as the base property; only the attributes differ,
				// hiding it from the grid, from IntelliSense and from serialization.
				return m_rollerPanel.Rollers;
			}
		}
	}
}
