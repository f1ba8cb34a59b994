/*
 * The example: one form holding the library's controls, each with a few items of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace Renvaren.Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "Renvaren UI elements";
            form.ClientSize = new Size(740, 480);

            UIAnimatedLabelControl label = new UIAnimatedLabelControl();
            label.SetBounds(10, 10, 300, 30);
            label.Text = "Welcome to the element controls";
            label.TextFormat = "*** {0} ***";
            label.AnimationType = AnimationType.RightToLeft;
            label.AnimationSpeed = 6000;
            label.BackColor = Color.LightYellow;
            form.Controls.Add(label);
            label.StartAnimation();

            UIRollerPanelControl panel = new UIRollerPanelControl();
            panel.SetBounds(10, 100, 220, 150);
            panel.ShowRollerTitles = true;
            UIRoller fruit = new UIRoller();
            fruit.Title = "Fruit";
            fruit.Items = new object[] { "Apple", "Pear", "Plum", "Cherry", "Peach" };
            UIRoller size = new UIRoller();
            size.Title = "Size";
            size.Items = new object[] { "Small", "Medium", "Large" };
            size.EnableLoopScroll = true;
            panel.Rollers.Add(fruit);
            panel.Rollers.Add(size);
            form.Controls.Add(panel);

            UIColorRollerControl colorRoller = new UIColorRollerControl();
            colorRoller.SetBounds(240, 100, 200, 150);
            colorRoller.ShowRollerTitles = true;
            colorRoller.Title = "Colour";
            colorRoller.SelectColor(Color.Orange, true, 0);
            form.Controls.Add(colorRoller);

            UITextBoxControl textBox = new UITextBoxControl();
            textBox.SetBounds(10, 50, 300, 28);
            textBox.BackColor = Color.White;
            textBox.DefaultText = "Type here";
            UIButton clear = new UIButton();
            clear.Text = "Clear";
            textBox.Buttons.Add(clear);
            textBox.ButtonClick += delegate { textBox.Text = string.Empty; };
            form.Controls.Add(textBox);

            UIDateTimeRollerControl dateTimeRoller = new UIDateTimeRollerControl("ddd d MMM HH:mm", true);
            dateTimeRoller.SetBounds(10, 270, 300, 150);
            dateTimeRoller.ShowRollerTitles = true;
            dateTimeRoller.MinuteInterval = 5;
            form.Controls.Add(dateTimeRoller);

            UIRollerPickerControl rollerPicker = new UIRollerPickerControl();
            rollerPicker.SetBounds(320, 270, 130, 28);
            rollerPicker.StringData = new string[] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday" };
            rollerPicker.DropDownElement.SelectedIndex = 2;
            rollerPicker.DropDown += delegate { form.Text = "Roller picker: DropDown"; };
            rollerPicker.DropDownClosed += delegate { form.Text = "Roller picker: DropDownClosed"; };
            form.Controls.Add(rollerPicker);
            UIColorPickerControl colorPicker = new UIColorPickerControl();
            colorPicker.SetBounds(320, 310, 130, 28);
            colorPicker.Color = Color.SteelBlue;
            colorPicker.EnableColorHistory = true;
            colorPicker.DropDownClosed += delegate { form.Text = "Colour picker: " + colorPicker.ColorObject.Name; };
            form.Controls.Add(colorPicker);
            UIColorListControl colorList = new UIColorListControl();
            colorList.SetBounds(320, 350, 130, 120);
            colorList.SelectColor(Color.Gold, true, 0);
            form.Controls.Add(colorList);

            UIOptionViewControl options = new UIOptionViewControl();
            options.SetBounds(460, 100, 260, 370);
            OptionSection general = new OptionSection { Text = "General" };
            general.Rows.Add(new OptionLabel { Text = "Wi-Fi", Type = OptionLabelType.Switch, Checked = true });
            OptionLabel display = new OptionLabel { Text = "Display", Label = "Auto", Type = OptionLabelType.Page };
            display.Sections.Add(new OptionSection { Text = "Display" });
            display.Sections[0].Rows.Add(new OptionLabel { Text = "Night mode", Type = OptionLabelType.Switch });
            general.Rows.Add(display);
            OptionSection about = new OptionSection { Text = "About" };
            about.Rows.Add(new OptionLabel { Text = "Version", Label = "1.0" });
            options.Sections.Add(general);
            options.Sections.Add(about);
            options.SelectionChanged += delegate { form.Text = "Selected " + ((UIOptionView)options.UIControl).SelectedItem.Text; };
            options.ButtonStateChanged += (s, e) => form.Text = e.Item.Text + (e.Item.Checked ? " on" : " off");
            options.OptionPageChanged += (s, e) => form.Text = "Page " + e.Item.Text;
            form.Controls.Add(options);

            Application.Run(form);
        }
    }
}
