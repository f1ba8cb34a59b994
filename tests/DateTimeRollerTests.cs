/*
 * The date-time roller: turning its month roller changes Value, kept to the days of the month,
 * and raises SelectionChanged.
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
    /// Sets a January 31 value on a "yyyy MMM dd" roller, turns one roller with the wheel and
    /// checks the resulting date, the event count and which rollers exist.
    /// </summary>
    public class DateTimeRollerTests
    {
        [Fact]
        public void TurningARollerChangesTheValue()
        {
            using (Form form = new Form())
            {
                UIDateTimeRollerControl roller = new UIDateTimeRollerControl("yyyy MMM dd");
                roller.Size = new Size(300, 150);
                form.Controls.Add(roller);
                form.Show();
                roller.Value = new DateTime(2024, 1, 31, 10, 0, 0);
                int changes = 0;
                roller.SelectionChanged += delegate(object s, EventArgs e) { changes++; };

                // One notch down (delta -120) at the middle of the 300-by-150 control; the test
                // expects this to advance the month by one.
                roller.RollerPanel.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 150, 75, -120));
                AnimatedLabelTests.Pump(400);
                // February 2024 has 29 days, so the 31st is kept to the 29th while the time is
                // kept.
                Assert.Equal(new DateTime(2024, 2, 29, 10, 0, 0), roller.Value);
                Assert.Equal(1, changes);
                Assert.Equal(29, roller.GetDateTimeRoller(DateTimeValueType.Day).Items.Length);
                // The format has no hour field, so no hour roller is expected.
                Assert.Null(roller.GetDateTimeRoller(DateTimeValueType.Hour));
            }
        }
    }
}
