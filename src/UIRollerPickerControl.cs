/*
 * Wraps a UIRollerPicker, a combo-box style element, as a form control. DropDownElement casts the
 * picker's ListView to UIRoller, so it depends on the picker's list being a roller. StringData
 * forwards the string entries straight to the picker.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Design;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Design;

namespace Renvaren.UIElements.Controls
{
    /// <exclude/>
    public class UIRollerPickerControl : UIBaseComboBoxControl
    {
        public UIRollerPickerControl() : base(new UIRollerPicker())
        {
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIRoller DropDownElement
        {
            get { return (UIRoller)((UIRollerPicker)m_comboBox).ListView; }
        }

        [Category("Data")]
        public string[] StringData
        {
            get
            {
                return ((UIRollerPicker)m_comboBox).StringData;
            }
            set
            {
                ((UIRollerPicker)m_comboBox).StringData = value;
            }
        }
    }
}
