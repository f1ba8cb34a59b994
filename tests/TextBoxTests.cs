/*
 * The text box: keys, the mouse and Paste edit the text at the caret under the rules, and a click
 * on a button inside the box or ENTER raises ButtonClick with that button.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

namespace Renvaren.UIElements.Controls.Tests
{
    /// <summary>
    /// Feeds keys, typed characters and clicks straight to a UITextBoxControl through a subclass
    /// that calls its protected handlers, then checks the text, the selection and the ButtonClick
    /// event. The second test sets the rules in turn: length, casing, read-only and multiline.
    /// </summary>
    public class TextBoxTests
    {
        // Gives the control the input its window would.
        private class Box : UITextBoxControl
        {
            public void Key(Keys key)
            {
                OnKeyDown(new KeyEventArgs(key));
            }

            public void Type(string text)
            {
                foreach (char c in text)
                {
                    OnKeyPress(new KeyPressEventArgs(c));
                }
            }

            public void Click(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        [Fact]
        public void TypingSelectingAndButtons()
        {
            using (Form form = new Form())
            {
                Box box = new Box();
                box.SetBounds(0, 0, 300, 28);
                UIButton go = new UIButton();
                go.Text = "Go";
                box.Buttons.Add(go);
                UIButton clicked = null;
                box.ButtonClick += (sender, e) => clicked = e.Button;
                form.Controls.Add(box);
                form.Show();

                // "Helo", Left, "l" gives "Hello"; Home and Delete give "ello"; "J" gives "Jello"
                // with the caret at 1.
                box.Type("Helo");
                box.Key(Keys.Left);
                box.Type("l");
                box.Key(Keys.Home);
                box.Key(Keys.Delete);
                box.Type("J");
                // Selects "ello" and replaces it, which the test expects to leave the pasted "ump"
                // selected.
                box.Select(1, 4);
                box.Paste("ump", true);
                Assert.Equal("Jump", box.Text);
                Assert.Equal("ump", box.SelectedText);
                // End then Back leaves "Jum"; Shift+Left selects its last character.
                box.Key(Keys.End);
                box.Key(Keys.Back);
                box.Key(Keys.Left | Keys.Shift);
                Assert.Equal("m", box.SelectedText);
                // A click near the left edge must put the caret at 0 with nothing selected.
                box.Click(4, 14);
                Assert.Equal(0, box.SelectionStart + box.SelectionLength);

                Rectangle bounds = ((UITextBox)box.UIControl).Buttons[0].Bounds;
                // Clicking inside the button's bounds raises ButtonClick with that button and
                // leaves the text unchanged.
                box.Click(bounds.X + 5, bounds.Y + 5);
                Assert.Same(go, clicked);
                Assert.Equal("Jum", box.Text);
            }
        }

        [Fact]
        public void TypedAndPastedTextKeepsTheRules()
        {
            Box box = new Box();
            box.SetBounds(0, 0, 300, 100);
            box.MaxLength = 5;
            box.CharacterCasing = UITextBoxCharacterCasing.Upper;
            // Pasting seven letters under a limit of 5 and upper casing keeps "ABCDE"; the typed
            // "x" then has no room.
            box.Paste("abcdefg");
            box.Type("x");
            Assert.Equal("ABCDE", box.Text);
            box.Text = string.Empty;
            box.CharacterCasing = UITextBoxCharacterCasing.Numeric;
            // Numeric casing keeps only "1" of this paste, and read-only refuses the typed "3".
            box.Paste("a1\nb2");
            box.ReadOnly = true;
            box.Type("3");
            Assert.Equal("1", box.Text);

            box.ReadOnly = false;
            box.Multiline = true;
            box.CharacterCasing = UITextBoxCharacterCasing.Normal;
            // Enter in multiline mode adds a line break, so typing gives "1\nc"; Up moves from
            // column 1 of line two to column 1 of line one, index 1.
            box.Key(Keys.Enter);
            box.Type("c");
            box.Key(Keys.Up);
            Assert.Equal("1\nc", box.Text);
            Assert.Equal(1, box.SelectionStart);
        }
    }
}
