/*
 * The drop-down boxes: the roller picker opens and closes with its events and shows the item
 * chosen, the colour picker takes the colour clicked in its drop-down and offers it first next
 * time, and the colour list selects by click and by SelectColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

namespace Renvaren.UIElements.Controls.Tests
{
    /// <summary>
    /// Drives the drop-down controls by setting DroppedDown and sending clicks to their drop-down
    /// elements, then checks the raised events, the closed state and the value taken. Click calls
    /// an element's mouse handlers directly, with no window messages involved.
    /// </summary>
    public class DropDownTests
    {
        [Fact]
        public void RollerPickerRaisesItsDropDownEvents()
        {
            using (Form form = new Form())
            {
                UIRollerPickerControl picker = new UIRollerPickerControl();
                picker.StringData = new string[] { "a", "b", "c" };
                form.Controls.Add(picker);
                form.Show();
                string events = "";
                picker.DropDown += delegate { events += "open "; };
                picker.DropDownClosed += delegate { events += "closed "; };

                picker.DroppedDown = true;
                // The roller shown in the drop-down is expected to be hosted in a visible window
                // once opened.
                UIRoller roller = picker.DropDownElement;
                Assert.True(roller.Host.Visible);
                // Clicks one cell below the roller's vertical middle; the test expects this to
                // pick "b" and close the drop-down.
                Click(roller, roller.Bounds.Height / 2 + roller.CellHeight);
                AnimatedLabelTests.Pump(400);
                Assert.Equal("open closed ", events);
                Assert.False(picker.DroppedDown);
                Assert.Equal("b", picker.Text);

                // Opening and closing through the property must raise both events again, in order.
                picker.DroppedDown = true;
                picker.DroppedDown = false;
                Assert.Equal("open closed open closed ", events);
            }
        }

        [Fact]
        public void ColorPickerTakesTheColorClicked()
        {
            using (Form form = new Form())
            {
                UIColorPickerControl picker = new UIColorPickerControl();
                picker.DropDownColorMode = ColorPickerMode.CustomColors;
                picker.CustomColorList = new ColorList { new ColorObject(Color.Red), new ColorObject(Color.Blue) };
                picker.EnableColorHistory = true;
                form.Controls.Add(picker);
                form.Show();

                picker.DroppedDown = true;
                UIColorList list = picker.DropDownElement.ColorListElement;
                // Half a cell past the first row is the middle of the second row, Blue.
                Click(list, list.CellHeight * 3 / 2);
                Assert.False(picker.DroppedDown);
                Assert.Equal(Color.Blue, picker.Color);
                Assert.Equal("Blue", picker.ColorObject.Name);

                picker.DroppedDown = true;
                // With history on, the colour last taken is listed first, ahead of the custom list
                // Red, Blue, and is selected.
                Assert.Equal(new object[] { "Blue", "Red", "Blue" }, Array.ConvertAll(list.Items, Convert.ToString));
                Assert.Equal(0, list.SelectedIndex);
            }
        }

        [Fact]
        public void ColorListSelectsByClickAndByColor()
        {
            using (Form form = new Form())
            {
                UIColorListControl list = new UIColorListControl();
                list.Size = new Size(130, 120);
                list.ColorMode = ColorPickerMode.SystemColors;
                form.Controls.Add(list);
                form.Show();

                // The test expects selecting Window to scroll the list so that it shows, leaving a
                // non-zero offset.
                list.SelectColor(SystemColors.Window, true, 0);
                Assert.Equal("Window", list.SelectedColorName);
                Assert.True(list.ColorListElement.ScrollOffset > 0);

                // Scrolls back to the top so a click 5 pixels down lands on the first system
                // colour, ActiveBorder.
                list.ColorListElement.ScrollOffset = 0;
                Click(list.ColorListElement, 5);
                Assert.Equal(SystemColors.ActiveBorder, list.SelectedColor);
            }
        }

        private static void Click(UIElement element, int y)
        {
            // Down then up at x = 10 at the same point makes a complete click.
            element.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0));
            element.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0));
        }
    }
}
