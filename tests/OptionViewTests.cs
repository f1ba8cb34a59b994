/*
 * The option view: clicks select rows, flip a switch unless refused and open a page.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

namespace Renvaren.UIElements.Controls.Tests
{
    /// <summary>
    /// Builds a page with a switch row and a page row, then clicks them in turn while handlers
    /// record every event; a flag lets the ButtonStateChanging handler refuse the first switch.
    /// Click aims at a row's own bounds and sends the mouse pair to the view's element.
    /// </summary>
    public class OptionViewTests
    {
        [Fact]
        public void ClicksSelectSwitchAndOpenPages()
        {
            using (Form form = new Form())
            {
                string events = "";
                OptionLabel wifi = new OptionLabel { Text = "Wi-Fi", Type = OptionLabelType.Switch };
                OptionLabel display = new OptionLabel { Text = "Display", Type = OptionLabelType.Page };
                display.Sections.Add(new OptionSection { Text = "Display" });
                display.Sections[0].Rows.Add(new OptionLabel { Text = "Brightness" });
                UIOptionViewControl view = new UIOptionViewControl();
                view.Size = new Size(260, 300);
                view.PageAnimationDelay = 100;
                view.Sections.Add(new OptionSection { Text = "General" });
                view.Sections[0].Rows.Add(wifi);
                view.Sections[0].Rows.Add(display);
                bool refuse = true;
                // Setting Cancel while refuse is true must stop the switch from flipping and from
                // raising ButtonStateChanged.
                view.ButtonStateChanging += (s, e) => e.Cancel = refuse;
                view.SelectionChanged += (s, e) => events += "selected ";
                view.ButtonStateChanged += (s, e) => events += "switched ";
                view.OptionPageChanged += (s, e) => events += "page ";
                form.Controls.Add(view);
                form.Show();

                // The first click selects Wi-Fi but is refused; the second, on the row already
                // selected, only switches, so the events read "selected switched".
                Click(view, wifi);
                refuse = false;
                Click(view, wifi);
                Assert.True(wifi.Checked);
                Click(view, display);
                // 400 ms is well beyond the 100 ms page delay, so the page change can complete.
                AnimatedLabelTests.Pump(400);
                Assert.Equal("selected switched selected page ", events);
                Assert.Same(display, ((UIOptionView)view.UIControl).SelectedItem);
                // One page deep, going back succeeds; the view is then at home, so going home
                // returns false.
                Assert.True(view.BackToPreviousPage());
                Assert.False(view.BackToHomePage());
            }
        }

        private static void Click(UIOptionViewControl view, OptionLabel row)
        {
            // A point 20 pixels in from the row's left edge, at its vertical middle.
            Point p = new Point(row.Bounds.X + 20, row.Bounds.Y + row.Bounds.Height / 2);
            view.UIControl.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            view.UIControl.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }
    }
}
