/*
 * The animated label: started, its text moves across the control; stopped, it stays.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renvaren.UIElements.Controls.Tests
{
    /// <summary>
    /// Checks UIAnimatedLabelControl by drawing it to a bitmap and comparing where its first text
    /// pixel lies before, during and after the animation. Pump runs the message loop on the test
    /// thread for a set time so the animation's timer can fire, and the other test classes reuse it
    /// for the same purpose. Tests in the assembly run one at a time because of the attribute
    /// above.
    /// </summary>
    public class AnimatedLabelTests
    {
        [Fact]
        public void TextMovesWhileTheAnimationRuns()
        {
            using (Form form = new Form())
            {
                UIAnimatedLabelControl label = new UIAnimatedLabelControl();
                label.Size = new Size(200, 30);
                label.Text = "News";
                label.TextFormat = "[{0}]";
                label.AnimationType = AnimationType.LeftToRight;
                label.AnimationSpeed = 6000;
                form.Controls.Add(label);
                form.Show();

                string start = Snapshot(label);
                Assert.True(label.StartAnimation());
                // A second start while running must return false, just as a second stop must
                // below.
                Assert.False(label.StartAnimation());
                Assert.True(label.AnimationStarted);
                // Pumps messages for 400 ms so the running animation moves the text before it is
                // stopped.
                Pump(400);
                Assert.True(label.StopAnimation());
                Assert.False(label.StopAnimation());
                string moved = Snapshot(label);
                Assert.NotEqual(start, moved);
                // Once stopped, further pumping must leave the text where it was.
                Pump(200);
                Assert.Equal(moved, Snapshot(label));
                // The reset must put the text back where it was drawn before the animation began.
                label.ResetTextPosition();
                Assert.Equal(start, Snapshot(label));
            }
        }

        internal static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Busy-waits on wall time, handling pending window messages each pass, so timer ticks
            // run here.
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
            }
        }

        // The leftmost and topmost text pixel of the control drawn to a bitmap.
        private static string Snapshot(Control control)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                // The corner pixel is taken as the background colour.
                Color back = bitmap.GetPixel(0, 0);
                // With x in the outer loop, the first hit is the leftmost text column and, within
                // it, the topmost pixel: text starting at column 12, row 8 gives "12,8".
                for (int x = 0; x < bitmap.Width; x++)
                {
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        if (bitmap.GetPixel(x, y) != back)
                        {
                            return x + "," + y;
                        }
                    }
                }
                return "none";
            }
        }
    }
}
