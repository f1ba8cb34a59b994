/*
 * Wraps two colour-picking elements, a roller and a list, as Windows Forms controls. Each control
 * hands its element to the UIListViewControl base constructor. Every member then casts the base's
 * m_listView field back to that concrete type and forwards the call, so the controls keep no state
 * of their own. Members marked Browsable(false) with Hidden serialization stay out of the property
 * grid and out of designer-generated code, so values such as the selected colour can be set only
 * from code at run time. The roller control also exposes title styling, read from and written to
 * the element's title template.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
    /// <summary>
    /// UIRollerBaseDesigner removes the top and bottom sizing handles, so on the design surface
    /// only width and location change. DockingBehavior.Never stops the designer from docking the
    /// control when it is dropped.
    /// </summary>
    [System.ComponentModel.Designer(typeof(Renvaren.UIElements.Controls.Design.UIRollerBaseDesigner), typeof(System.ComponentModel.Design.IDesigner))]
    [System.Windows.Forms.Docking(System.Windows.Forms.DockingBehavior.Never)]
    public class UIColorRollerControl : UIListViewControl
    {
        /// <summary>
        /// The new UIColorRoller becomes the element held in m_listView. Every cast to
        /// UIColorRoller below relies on m_listView holding this type.
        /// </summary>
        public UIColorRollerControl()
            : base(new UIColorRoller())
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIColorRoller ColorRollerElement
        {
            get
            {
                // Typed access for callers who need element members that this control does not
                // forward.
                return (UIColorRoller)m_listView;
            }
        }

        [Category("Appearance - Roller Titles"), Description("Show or hide roller's title.")]
        public bool ShowRollerTitles
        {
            get
            {
                return ((UIColorRoller)m_listView).ShowRollerTitles;
            }
            set
            {
                ((UIColorRoller)m_listView).ShowRollerTitles = value;
            }
        }
        [Category("Appearance - Roller Titles"), Description("Set roller's title background color.")]
        public Color TitleBackColor
        {
            get
            {
                return ((UIColorRoller)m_listView).TitleTemplate.BackColor;
            }
            set
            {
                ((UIColorRoller)m_listView).TitleTemplate.BackColor = value;
                // The colour is written onto the title template object rather than through a
                // control property, so the control is invalidated here to redraw with the new
                // value.
                this.Invalidate();
            }
        }
        [Category("Appearance - Roller Titles"), Description("Set roller's title fore color.")]
        public Color TitleForeColor
        {
            get
            {
                return ((UIColorRoller)m_listView).TitleTemplate.ForeColor;
            }
            set
            {
                ((UIColorRoller)m_listView).TitleTemplate.ForeColor = value;
                this.Invalidate();
            }
        }
        [Category("Appearance - Roller Titles"), Description("Set roller's title font.")]
        public Font TitleFont
        {
            get
            {
                return ((UIColorRoller)m_listView).TitleTemplate.Font;
            }
            set
            {
                ((UIColorRoller)m_listView).TitleTemplate.Font = value;
                this.Invalidate();
            }
        }
        [Category("Appearance - Roller Titles"), Description("Set roller's title text.")]
        public string Title
        {
            get
            {
                return ((UIColorRoller)m_listView).Title;
            }
            set
            {
                ((UIColorRoller)m_listView).Title = value;
            }
        }

        [Category("Scrollbars")]
        public bool EnableLoopScroll
        {
            get
            {
                return ((UIColorRoller)m_listView).EnableLoopScroll;
            }
            set
            {
                ((UIColorRoller)m_listView).EnableLoopScroll = value;
            }
        }

        /// <summary>
        /// Hidden from serialization, so a colour chosen in the designer is not written into
        /// generated code; set it from code at run time.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color SelectedColor
        {
            get
            {
                return ((UIColorRoller)m_listView).SelectedColorValue;
            }
            set
            {
                ((UIColorRoller)m_listView).SelectedColorValue = value;
            }
        }

        /// <summary>
        /// Read-only. It reports whatever name the element gives the current selection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string SelectedColorName
        {
            get
            {
                return ((UIColorRoller)m_listView).SelectedColorName;
            }
        }

        /// <summary>
        /// Hidden on the roller, while the list control shows the same setting in its Color
        /// Properties category.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Size ColorBoxSize
        {
            get { return ((UIColorRoller)m_listView).ColorBoxSize; }
            set { ((UIColorRoller)m_listView).ColorBoxSize = value; }
        }

        [Category("Appearance")]
        public bool ShowColorName
        {
            get
            {
                return ((UIColorRoller)m_listView).ShowColorName;
            }
            set
            {
                ((UIColorRoller)m_listView).ShowColorName = value;
            }
        }

        /// <summary>
        /// ensureVisible and animationDelay are passed through unchanged, so their meaning and
        /// units are defined by the roller element.
        /// </summary>
        public void SelectColor(Color value, bool ensureVisible, int animationDelay)
        {
            ((UIColorRoller)m_listView).SelectColor(value, ensureVisible, animationDelay);
        }
    }


    /// <summary>
    /// List counterpart of the roller control, using the same forwarding pattern over UIColorList.
    /// It adds ColorMode and shows ColorBoxSize in the property grid, but has no title settings.
    /// </summary>
    public class UIColorListControl : UIListViewControl
    {
        /// <summary>
        /// Makes UIColorList the element in m_listView; every cast to UIColorList in this class
        /// depends on that.
        /// </summary>
        public UIColorListControl()
            : base(new UIColorList())
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIColorList ColorListElement
        {
            get
            {
                return (UIColorList)m_listView;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Color SelectedColor
        {
            get
            {
                return ((UIColorList)m_listView).SelectedColor;
            }
            set
            {
                ((UIColorList)m_listView).SelectedColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public string SelectedColorName
        {
            get
            {
                return ((UIColorList)m_listView).SelectedColorName;
            }
        }

        [Category("Color Properties")]
        public Size ColorBoxSize
        {
            get { return ((UIColorList)m_listView).ColorBoxSize; }
            set { ((UIColorList)m_listView).ColorBoxSize = value; }
        }

        /// <summary>
        /// The picker mode is stored on the list element, which decides what the mode changes.
        /// </summary>
        [Category("Color Properties")]
        public ColorPickerMode ColorMode
        {
            get { return ((UIColorList)m_listView).ColorMode; }
            set { ((UIColorList)m_listView).ColorMode = value; }
        }

        [Category("Color Properties")]
        public bool ShowColorName
        {
            get
            {
                return ((UIColorList)m_listView).ShowColorName;
            }
            set
            {
                ((UIColorList)m_listView).ShowColorName = value;
            }
        }

        /// <summary>
        /// Same pass-through as the roller's SelectColor, with the arguments handed to the list
        /// element unchanged.
        /// </summary>
        public void SelectColor(Color value, bool ensureVisible, int animationDelay)
        {
            ((UIColorList)m_listView).SelectColor(value, ensureVisible, animationDelay);
        }
    }

}
