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
            form.ClientSize = new Size(640, 480);

            UIAnimatedLabelControl label = new UIAnimatedLabelControl();
            label.SetBounds(10, 10, 300, 30);
            label.Text = "Welcome to the element controls";
            label.TextFormat = "*** {0} ***";
            label.AnimationType = AnimationType.RightToLeft;
            label.AnimationSpeed = 6000;
            label.BackColor = Color.LightYellow;
            form.Controls.Add(label);
            label.StartAnimation();

            Application.Run(form);
        }
    }
}
