/*
 * The rollers: a panel's roller turned by the wheel selects the item that comes to the middle, a
 * looping roller wraps round, the colour roller selects colours, and the panel's designer gives a
 * new panel its first roller on a design surface.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Controls.Design;
using Xunit;

namespace Renvaren.UIElements.Controls.Tests
{
    /// <summary>
    /// Covers a two-roller panel turned by the wheel, a roller alone with and without looping, name
    /// lookup in the colour roller, and the panel designer on a design surface. The roller-only
    /// tests set Bounds themselves because no control hosts them.
    /// </summary>
    public class RollerTests
    {
        [Fact]
        public void TurningARollerChangesTheSelection()
        {
            using (Form form = new Form())
            {
                UIRollerPanelControl panel = new UIRollerPanelControl();
                panel.Size = new Size(200, 150);
                UIRoller first = new UIRoller();
                first.Items = new object[] { "a", "b", "c" };
                UIRoller second = new UIRoller();
                second.Items = new object[] { "x", "y", "z" };
                panel.Rollers.Add(first);
                panel.Rollers.Add(second);
                form.Controls.Add(panel);
                form.Show();
                object sender = null;
                panel.SelectionChanged += delegate(object s, EventArgs e) { sender = s; };

                // At x = 150 in a 200-wide panel the wheel falls on the right half; the test
                // expects the second roller to turn, select "y" and raise the event with itself as
                // sender.
                panel.RollerPanel.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 150, 75, -120));
                AnimatedLabelTests.Pump(400);
                Assert.Same(second, sender);
                Assert.Equal("y", second.SelectedItem);
                // The first roller must stay unselected.
                Assert.Equal(-1, first.SelectedIndex);
            }
        }

        [Fact]
        public void OnlyALoopingRollerWrapsRound()
        {
            UIRoller roller = new UIRoller();
            roller.Bounds = new Rectangle(0, 0, 100, 150);
            roller.Items = new object[] { "a", "b", "c" };
            roller.SelectedIndex = 0;
            // A positive delta moves upward; from index 0 without looping the selection cannot go
            // further.
            roller.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 50, 75, 120));
            AnimatedLabelTests.Pump(400);
            Assert.Equal(0, roller.SelectedIndex);

            roller.EnableLoopScroll = true;
            // With looping the same notch wraps from the first item to the last, index 2.
            roller.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 50, 75, 120));
            AnimatedLabelTests.Pump(400);
            Assert.Equal(2, roller.SelectedIndex);
        }

        [Fact]
        public void ColorRollerSelectsColors()
        {
            UIColorRollerControl roller = new UIColorRollerControl();
            roller.SelectColor(Color.Orange, true, 0);
            Assert.Equal(Color.Orange, roller.SelectedColor);
            Assert.Equal("Orange", roller.SelectedColorName);

            // A colour whose ARGB values match a named one is expected to take that name.
            roller.SelectedColor = Color.FromArgb(255, 0, 0);
            Assert.Equal("Red", roller.SelectedColorName);
            // A colour that is in none of the roller's items is expected to leave no colour
            // selected.
            roller.SelectedColor = Color.FromArgb(1, 2, 3);
            Assert.Equal(Color.Empty, roller.SelectedColor);
        }

        [Fact]
        public void DesignerGivesANewPanelOneRoller()
        {
            using (DesignSurface surface = new DesignSurface())
            {
                // Loading a Form root gives the surface a designer host to create components in.
                surface.BeginLoad(typeof(Form));
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                UIRollerPanelControl panel = (UIRollerPanelControl)host.CreateComponent(typeof(UIRollerPanelControl));
                UIRollerPanelControlDesigner designer = (UIRollerPanelControlDesigner)host.GetDesigner(panel);
                // Runs the new-component step with no default values; the test expects it to add
                // one roller.
                designer.InitializeNewComponent(null);

                Assert.Equal(1, panel.Rollers.Count);
                // The roller must be sited in the same container as the panel and listed among the
                // designer's associated components.
                Assert.Same(host.Container, panel.Rollers[0].Site.Container);
                Assert.True(((System.Collections.IList)designer.AssociatedComponents).Contains(panel.Rollers[0]));
                // The designer must not allow sizing the panel from its top or bottom edge.
                Assert.Equal((SelectionRules)0, designer.SelectionRules & (SelectionRules.TopSizeable | SelectionRules.BottomSizeable));
            }
        }
    }
}
