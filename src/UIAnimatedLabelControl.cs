/*
 * Hosts a UIAnimatedLabel on a form. The constructor takes a typed reference to the element from
 * the base's UIControl property and keeps it in m_animatedLabel. Text stays on the base control,
 * while the format string, animation direction and speed, the started state, and the start, stop
 * and reset calls go to the label element.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Design;
using System.Windows.Forms;

namespace Renvaren.UIElements.Controls 
{
	/// <exclude/>
    [System.Windows.Forms.Docking(System.Windows.Forms.DockingBehavior.Never)]
    public class UIAnimatedLabelControl : UIElementControl
	{
        private UIAnimatedLabel m_animatedLabel;
        /// <exclude/>
		public UIAnimatedLabelControl() : base(new UIAnimatedLabel())
        {
            m_animatedLabel = (UIAnimatedLabel)this.UIControl;
		}

		/// <exclude/>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
                // Overridden only to make Text visible in the property grid and written into
                // designer code; reading and writing still use the base.
                return base.Text;
			}
			set
			{
				base.Text=value;
			}
		}
		
		/// <exclude/>
		[Category("Appearance")]
		[Description("The string of format specifier characters that indicate how a text is to be displayed.")]
		[DefaultValue("{0}")]
		[Localizable(true)]
		public string TextFormat
		{
			get
			{
				return m_animatedLabel.TextFormat;
			}
			set
			{
				m_animatedLabel.TextFormat = value;
			}
		}

		/// <exclude/>
		[Category("Behavior")]
		[Description("Direction in which label will be animated")]
		public AnimationType AnimationType
		{
			get
			{
				return m_animatedLabel.AnimationType;
			}
			set
			{
				m_animatedLabel.AnimationType = value;
			}
		}

		/// <summary>
		/// The speed is passed to the label unchanged; any range checks are the element's.
		/// </summary>
		[Category("Behavior")]
		[Description("Speed of animation defined as number of pixels per minute.")]
		public int AnimationSpeed
		{
			get
			{
				return m_animatedLabel.AnimationSpeed;
			}
			set
			{
				m_animatedLabel.AnimationSpeed = value;
			}
		}

	    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	    public bool AnimationStarted
	    {
	        get { return m_animatedLabel.AnimationStarted; }
	    }

    	/// <exclude/>
		public void ResetTextPosition()
		{
            m_animatedLabel.ResetTextPosition();
		}

		/// <exclude/>
		public bool StartAnimation()
		{
			// Returns the label's own result; what true or false means is decided by the element.
			return m_animatedLabel.StartAnimation();
		}

		/// <exclude/>
		public bool StopAnimation()
		{
			return m_animatedLabel.StopAnimation();
		}
	}
}
