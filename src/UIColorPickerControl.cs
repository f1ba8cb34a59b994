/*
 * Specialises the combo-box control for colour picking by handing a new UIColorPicker to the base
 * constructor, so the inherited m_comboBox field holds that picker. Properties reach either the
 * picker itself or, through its ColorForm, the drop-down's colour list element, and they walk that
 * chain again on each access. Open and close events, alignment and position come unchanged from
 * the base class.
 */
namespace Renvaren.UIElements.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Renvaren.UIElements;

    public class UIColorPickerControl : UIBaseComboBoxControl
    {
        /// <summary>
        /// The control creates its own picker, so callers cannot supply another element type.
        /// </summary>
        public UIColorPickerControl() : base(new UIColorPicker())
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIColorPicker ComboBoxElement
        {   
            get
            {
                // The cast relies on m_comboBox holding the UIColorPicker passed to the base
                // constructor above.
                return (UIColorPicker)this.m_comboBox;
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIColorForm DropDownElement
        {   
            get
            {
                // The drop-down form belongs to the picker, and this control only reads it.
                return this.ComboBoxElement.ColorForm;
            }
        }
        
        /// <summary>
        /// Hidden from the designer, so the colour is set only from code and is not written to
        /// designer files.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Renvaren.UIElements.ColorObject ColorObject
        {
            get
            {
                return this.ComboBoxElement.ColorObject;
            }
            set
            {
                ComboBoxElement.ColorObject = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color Color
        {
            get
            {
                return this.ComboBoxElement.Color;
            }
            set
            {
                this.ComboBoxElement.Color = value;
            }
        }

        /// <summary>
        /// This has no DefaultValue and no ShouldSerialize method. The designer therefore writes
        /// it, like the other DropDown-category settings here, into designer code on every save,
        /// whatever its value.
        /// </summary>
        [Category("DropDown")]
        public Size DropDownColorBoxSize
        {
            get
            {
                return this.DropDownElement.ColorListElement.ColorBoxSize;
            }
            set
            {
                this.DropDownElement.ColorListElement.ColorBoxSize = value;
            }
        }

        [Category("DropDown")]
        public ColorPickerMode DropDownColorMode
        {
            get
            {
                return this.DropDownElement.ColorListElement.ColorMode;
            }
            set
            {
                this.DropDownElement.ColorListElement.ColorMode = value;
            }
        }

        /// <summary>
        /// Hidden from the designer, so a custom list must be assigned at run time. It is stored on
        /// the colour list element inside the drop-down form.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorList CustomColorList
        {
            get
            {
                return this.DropDownElement.ColorListElement.CustomColorList;
            }
            set
            {
                this.DropDownElement.ColorListElement.CustomColorList = value;
            }
        }

        [Category("DropDown")]
        public bool ShowDropDownColorName
        {
            get
            {
                return this.DropDownElement.ColorListElement.ShowColorName;
            }
            set
            {
                this.DropDownElement.ColorListElement.ShowColorName = value;
            }
        }

        /// <summary>
        /// Stored on the picker itself rather than on the drop-down colour list, unlike the other
        /// DropDown settings.
        /// </summary>
        [Category("DropDown")]
        public bool EnableColorHistory
        {
            get
            {
                return ComboBoxElement.EnableColorHistory;
            }
            set
            {
                ComboBoxElement.EnableColorHistory = value;
            }
        }
    }
}
