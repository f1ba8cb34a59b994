/*
 * A drop-down box whose drop-down is a roller of StringData. The item the roller comes to rest on
 * is shown in the box, and coming to rest closes the drop-down.
 */
using System;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public class UIRollerPicker : UIBaseComboBox
    {
        private PickerRoller m_roller = new PickerRoller();
        private string[] m_stringData = new string[0];

        public UIRollerPicker()
        {
            m_roller.Picker = this;
            m_roller.SelectionChanged += new EventHandler(Roller_SelectionChanged);
        }

        /// <summary>The drop-down roller.</summary>
        public UIListView ListView
        {
            get { return m_roller; }
        }

        public string[] StringData
        {
            get { return m_stringData; }
            set
            {
                m_stringData = value ?? new string[0];
                m_roller.Items = m_stringData;
                Text = Convert.ToString(m_roller.SelectedItem);
            }
        }

        protected override UIControl DropDownElement
        {
            get { return m_roller; }
        }

        private void Roller_SelectionChanged(object sender, EventArgs e)
        {
            Text = Convert.ToString(m_roller.SelectedItem);
        }

        /// <summary>A roller that closes the picker when it comes to rest, even on the item it had.</summary>
        private class PickerRoller : UIRoller
        {
            public UIRollerPicker Picker;

            protected override void OnScrollSettled()
            {
                base.OnScrollSettled();
                Picker.DroppedDown = false;
            }
        }
    }
}
