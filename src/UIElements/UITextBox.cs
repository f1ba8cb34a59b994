/*
 * A text box element. Keys, the mouse and Paste edit the text at the caret; typed and pasted text
 * alike keeps ReadOnly, MaxLength and CharacterCasing. The selection runs from an anchor to the
 * caret: Shift, a mouse drag or IsTextSelection make a caret move extend it. A multiline box shows
 * the text in lines, broken at new lines and, with WordWrap, at the width, and scrolls to keep the
 * caret in sight. Buttons sit inside the box on the right and raise ButtonClick.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public enum UITextBoxDefaultTextVisibleMode
    {
        Visible,
        HideOnFocus
    }

    /// <exclude/>
    public enum UITextBoxCharacterCasing
    {
        Normal,
        Upper,
        Lower,
        Numeric
    }

    /// <exclude/>
    public enum UITextBoxSelectionMode
    {
        Auto,
        Manual
    }

    /// <exclude/>
    public delegate void UITextBoxButtonEventHandler(object sender, UITextBoxButtonEventArgs e);

    /// <exclude/>
    public class UITextBoxButtonEventArgs : EventArgs
    {
        private UIButton m_button;

        public UITextBoxButtonEventArgs(UIButton button)
        {
            m_button = button;
        }

        public UIButton Button
        {
            get { return m_button; }
        }
    }

    /// <exclude/>
    public class UITextBoxButtonCollection : ObservableCollection<UIButton>
    {
    }

    /// <exclude/>
    public class UITextBox : UIControl
    {
        /// <summary>
        /// A shared measuring surface, so text widths can be taken without a drawing context from
        /// paint.
        /// </summary>
        private static readonly Graphics s_measure = Graphics.FromImage(new Bitmap(1, 1));
        /// <summary>
        /// Typographic layout with no wrapping; trailing spaces are measured so the caret moves
        /// past a space.
        /// </summary>
        private static readonly StringFormat s_format = NewFormat();

        private bool m_acceptsReturn = true;
        private bool m_hideSelection = true;
        private Color m_selectedBackColor = SystemColors.Highlight;
        private Color m_selectedForeColor = SystemColors.HighlightText;
        private string m_defaultText = string.Empty;
        private UITextBoxDefaultTextVisibleMode m_defaultTextVisibleMode;
        private Color m_defaultTextColor = SystemColors.GrayText;
        private Font m_defaultTextFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic);
        private int m_caretWidth = 2;
        private Color m_caretColor = SystemColors.WindowText;
        private bool m_multiline;
        private bool m_wordWrap = true;
        private bool m_readOnly;
        /// <summary>
        /// Enforced only in Insert, for typed, pasted and SelectedText input.
        /// </summary>
        private int m_maxLength = 32767;
        private UITextBoxCharacterCasing m_characterCasing;
        /// <summary>
        /// '\0' means no masking.
        /// </summary>
        private char m_passwordChar;
        private UITextBoxButtonCollection m_buttons = new UITextBoxButtonCollection();
        private int m_buttonSpace = 5;
        private int m_buttonTextSpace = 5;
        private UIButton m_acceptButton;
        private UITextBoxSelectionMode m_textSelectionMode;
        private bool m_autoHideScrollers;
        private bool m_selecting;
        private bool m_dragging;
        private UIButton m_pressedButton;
        /// <summary>
        /// Caret and anchor are positions 0..Text.Length; the selection lies between them, and the
        /// caret may come before the anchor.
        /// </summary>
        private int m_caret;
        private int m_anchor;
        /// <summary>
        /// Start index of each display line in DisplayText; it always begins with 0 and is never
        /// empty.
        /// </summary>
        private List<int> m_lines = new List<int>();
        /// <summary>
        /// The text area: padded bounds inset by 3 pixels, left of the buttons.
        /// </summary>
        private Rectangle m_textRect;
        /// <summary>
        /// Scroll offsets in pixels, subtracted when painting and added when hit-testing.
        /// </summary>
        private int m_scrollX;
        private int m_scrollY;

        public event UITextBoxButtonEventHandler ButtonClick;

        public UITextBox()
        {
            // The first line exists before any layout, so LineOf and painting work at once.
            m_lines.Add(0);
            // Any change to the buttons lays the box out again, resizing the text area.
            m_buttons.CollectionChanged += delegate { PerformLayout(); };
        }

        public bool AcceptsReturn
        {
            get { return m_acceptsReturn; }
            set { m_acceptsReturn = value; }
        }

        public int SelectionStart
        {
            get { return Math.Min(m_anchor, m_caret); }
            // Keeps the current length and moves the start.
            set { Select(value, SelectionLength); }
        }

        public int SelectionLength
        {
            get { return Math.Abs(m_caret - m_anchor); }
            // Keeps the current start and changes the length.
            set { Select(SelectionStart, value); }
        }

        public string SelectedText
        {
            get { return Text.Substring(SelectionStart, SelectionLength); }
            // Goes through Insert, so casing, MaxLength and single-line rules apply, and the caret
            // ends after the new text.
            set { Insert(value, false); }
        }

        public bool HideSelection
        {
            get { return m_hideSelection; }
            set { m_hideSelection = value; Invalidate(); }
        }

        public Color SelectedBackColor
        {
            get { return m_selectedBackColor; }
            set { m_selectedBackColor = value; Invalidate(); }
        }

        public Color SelectedForeColor
        {
            get { return m_selectedForeColor; }
            set { m_selectedForeColor = value; Invalidate(); }
        }

        public string DefaultText
        {
            get { return m_defaultText; }
            set { m_defaultText = value ?? string.Empty; Invalidate(); }
        }

        public UITextBoxDefaultTextVisibleMode DefaultTextVisibleMode
        {
            get { return m_defaultTextVisibleMode; }
            set { m_defaultTextVisibleMode = value; Invalidate(); }
        }

        public Color DefaultTextColor
        {
            get { return m_defaultTextColor; }
            set { m_defaultTextColor = value; Invalidate(); }
        }

        public Font DefaultTextFont
        {
            get { return m_defaultTextFont; }
            set { m_defaultTextFont = value; Invalidate(); }
        }

        public int CaretWidth
        {
            get { return m_caretWidth; }
            // The caret width takes part in fitting the caret into view.
            set { m_caretWidth = value; ScrollToCaret(); }
        }

        public Color CaretColor
        {
            get { return m_caretColor; }
            set { m_caretColor = value; Invalidate(); }
        }

        public bool Multiline
        {
            get { return m_multiline; }
            // A single-line box never scrolls vertically, so the vertical offset is reset.
            set { m_multiline = value; m_scrollY = 0; PerformLayout(); }
        }

        public bool WordWrap
        {
            get { return m_wordWrap; }
            set { m_wordWrap = value; PerformLayout(); }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set { m_readOnly = value; }
        }

        public int MaxLength
        {
            get { return m_maxLength; }
            set { m_maxLength = value; }
        }

        public UITextBoxCharacterCasing CharacterCasing
        {
            get { return m_characterCasing; }
            set { m_characterCasing = value; }
        }

        public char PasswordChar
        {
            get { return m_passwordChar; }
            // Lines are built from DisplayText, whose widths change with the mask.
            set { m_passwordChar = value; PerformLayout(); }
        }

        public UITextBoxButtonCollection Buttons
        {
            get { return m_buttons; }
        }

        public int ButtonSpace
        {
            get { return m_buttonSpace; }
            set { m_buttonSpace = value; PerformLayout(); }
        }

        public int ButtonTextSpace
        {
            get { return m_buttonTextSpace; }
            set { m_buttonTextSpace = value; PerformLayout(); }
        }

        public UIButton AcceptButton
        {
            get { return m_acceptButton; }
            set { m_acceptButton = value; }
        }

        public bool IsTextSelection
        {
            get { return m_selecting; }
        }

        public UITextBoxSelectionMode TextSelectionMode
        {
            get { return m_textSelectionMode; }
            set { m_textSelectionMode = value; }
        }

        public bool AutoHideScrollers
        {
            get { return m_autoHideScrollers; }
            set { m_autoHideScrollers = value; Invalidate(); }
        }

        private string DisplayText
        {
            // The mask keeps the text's length, so positions in Text and DisplayText match one to
            // one.
            get { return m_passwordChar != '\0' ? new string(m_passwordChar, Text.Length) : Text; }
        }

        private int TextTop
        {
            // A single line is centred vertically; multiline text starts at the top.
            get { return m_multiline ? m_textRect.Y : m_textRect.Y + (m_textRect.Height - Font.Height) / 2; }
        }

        public void Select(int start, int length)
        {
            // The anchor is set, then the caret is moved with extend on, so the anchor stays. A
            // negative length puts the caret before it: Select(5, -3) gives anchor 5 and caret 2,
            // so SelectionStart 2 and SelectionLength 3.
            m_anchor = Clamp(start);
            MoveCaret(start + length, true);
        }

        public void BeginTextSelection()
        {
            // While this is set, every caret move by keys or mouse extends the selection, as if
            // Shift were held.
            m_selecting = true;
        }

        public void EndTextSelection()
        {
            m_selecting = false;
        }

        public void Paste()
        {
            Paste(Clipboard.GetText());
        }

        public void Paste(string str)
        {
            Paste(str, false);
        }

        /// <summary>Puts the text in place of the selection, and selects it when selectStr is set.</summary>
        public void Paste(string str, bool selectStr)
        {
            // ReadOnly is enforced here; typing, Back, Delete and Enter all edit through Paste.
            if (!m_readOnly)
            {
                Insert(str, selectStr);
            }
        }

        public void ScrollToCaret()
        {
            // The caret's x within its line and its line's top, both in content pixels.
            int x = (int)CaretX(m_caret), y = LineOf(m_caret) * Font.Height;
            // The horizontal scroll moves only as far as needed to show the caret and its width.
            if (x < m_scrollX)
            {
                m_scrollX = x;
            }
            else if (x + m_caretWidth > m_scrollX + m_textRect.Width)
            {
                m_scrollX = x + m_caretWidth - m_textRect.Width;
            }
            if (m_multiline)
            {
                y = Math.Max(Math.Min(m_scrollY, y), y + Font.Height - m_textRect.Height);
                m_scrollY = Math.Max(0, Math.Min(y, m_lines.Count * Font.Height - m_textRect.Height));
            }
            Invalidate();
        }

        public override bool IsInputKey(Keys keyData)
        {
            // These keys are kept by the box for caret movement rather than left to focus
            // navigation.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                    return true;
                case Keys.Enter:
                    // Enter is kept only when it inserts a new line or has an accept button to
                    // press.
                    return m_multiline && m_acceptsReturn || m_acceptButton != null;
            }
            return false;
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            // Shift or IsTextSelection make the move extend the selection.
            bool extend = e.Shift || m_selecting;
            // The target line, used only by Up and Down.
            int line = LineOf(m_caret) + (e.KeyCode == Keys.Up ? -1 : 1);
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                    MoveCaret(m_caret + (e.KeyCode == Keys.Left ? -1 : 1), extend);
                    break;
                case Keys.Up:
                case Keys.Down:
                    // Up and Down keep the caret's pixel x on the new line; on the first or last
                    // line they do nothing.
                    if (line >= 0 && line < m_lines.Count)
                    {
                        MoveCaret(PosAt(line, CaretX(m_caret)), extend);
                    }
                    break;
                case Keys.Home:
                    // Home goes to the start of the display line, End to its end before any '\n'.
                    MoveCaret(m_lines[LineOf(m_caret)], extend);
                    break;
                case Keys.End:
                    MoveCaret(LineEnd(LineOf(m_caret)), extend);
                    break;
                case Keys.Back:
                case Keys.Delete:
                    // With no selection, the anchor is moved one character back or forward, so
                    // pasting empty text deletes that character; a selection is deleted whole; at
                    // either end of the text Clamp leaves nothing to delete.
                    if (!m_readOnly && m_anchor == m_caret)
                    {
                        m_anchor = Clamp(m_caret + (e.KeyCode == Keys.Back ? -1 : 1));
                    }
                    Paste(string.Empty);
                    break;
                case Keys.Enter:
                    if (m_multiline && m_acceptsReturn)
                    {
                        Paste("\n");
                    }
                    else if (m_acceptButton != null)
                    {
                        // With no new line to insert, Enter raises ButtonClick as if the accept
                        // button were clicked.
                        OnButtonClick(new UITextBoxButtonEventArgs(m_acceptButton));
                    }
                    break;
            }
        }

        public override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Back and Enter are left to OnKeyDown.
            if (!char.IsControl(e.KeyChar))
            {
                Paste(e.KeyChar.ToString());
            }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // An enabled button under the pointer takes the press, and no caret move or drag
            // starts.
            foreach (UIButton button in m_buttons)
            {
                if (button.Enabled && button.Bounds.Contains(e.Location))
                {
                    m_pressedButton = button;
                    button.OnMouseDown(e);
                    return;
                }
            }
            m_dragging = true;
            // ModifierKeys is read because MouseEventArgs carries no modifiers; Shift keeps the
            // old anchor.
            MoveCaret(PosAt(e.Location), m_selecting || (Control.ModifierKeys & Keys.Shift) != 0);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (m_dragging)
            {
                // In Auto mode a drag selects; in Manual mode it only moves the caret, unless
                // IsTextSelection is set.
                MoveCaret(PosAt(e.Location), m_selecting || m_textSelectionMode == UITextBoxSelectionMode.Auto);
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            UIButton button = m_pressedButton;
            // Capture is cleared before the click is raised.
            m_pressedButton = null;
            m_dragging = false;
            if (button != null)
            {
                button.OnMouseUp(e);
                // A click counts only if the button is released while still over it.
                if (button.Bounds.Contains(e.Location))
                {
                    OnButtonClick(new UITextBoxButtonEventArgs(button));
                }
            }
        }

        public override void OnPaint(Graphics g)
        {
            g.DrawRectangle(SystemPens.ControlDark, Bounds.X, Bounds.Y, Bounds.Width - 1, Bounds.Height - 1);
            foreach (UIButton button in m_buttons)
            {
                button.OnPaint(g);
            }
            // Drawing is clipped to the text area and the clip restored after, so text never runs
            // under the buttons.
            Region clip = g.Clip;
            g.SetClip(m_textRect);
            int h = Font.Height, top = TextTop - m_scrollY, left = m_textRect.X - m_scrollX;
            int end = SelectionStart + SelectionLength;
            // The default text shows on empty text, except while focused in HideOnFocus mode; it
            // is not scrolled horizontally.
            if (Text.Length == 0 && (m_defaultTextVisibleMode == UITextBoxDefaultTextVisibleMode.Visible || !Focused))
            {
                using (Brush brush = new SolidBrush(m_defaultTextColor))
                {
                    g.DrawString(m_defaultText, m_defaultTextFont, brush, m_textRect.X, top, s_format);
                }
            }
            using (Brush fore = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText),
                back = new SolidBrush(m_selectedBackColor), selected = new SolidBrush(m_selectedForeColor))
            {
                for (int i = 0; i < m_lines.Count; i++)
                {
                    string line = LineText(i);
                    // The part of the selection inside this line: a line starting at 10 with 8
                    // characters, and a selection 12..30, gives a = 2 and b = 8; a < b only when
                    // they overlap.
                    int y = top + i * h, a = Math.Max(SelectionStart - m_lines[i], 0), b = Math.Min(end - m_lines[i], line.Length);
                    // The line is drawn whole, then its selected part is drawn again over the
                    // highlight.
                    g.DrawString(line, Font, fore, left, y, s_format);
                    // Unless HideSelection is off, the selection shows only while focused.
                    if (a < b && (Focused || !m_hideSelection))
                    {
                        float x = left + Width(line.Substring(0, a));
                        g.FillRectangle(back, x, y, left + Width(line.Substring(0, b)) - x, h);
                        g.DrawString(line.Substring(a, b - a), Font, selected, x, y, s_format);
                    }
                }
            }
            if (Focused && Enabled)
            {
                using (Brush brush = new SolidBrush(m_caretColor))
                {
                    g.FillRectangle(brush, left + CaretX(m_caret), top + LineOf(m_caret) * h, m_caretWidth, h);
                }
            }
            int height = m_lines.Count * h;
            // A 4-pixel thumb shows when the lines are taller than the text area, scaled like the
            // content.
            if (m_multiline && height > m_textRect.Height && (Focused || !m_autoHideScrollers))
            {
                g.FillRectangle(SystemBrushes.ControlDark, m_textRect.Right - 4, m_textRect.Y + m_scrollY * m_textRect.Height / height,
                    4, m_textRect.Height * m_textRect.Height / height);
            }
            g.Clip = clip;
        }

        protected override void OnLayout()
        {
            Rectangle rect = Padding.Deflate(Bounds);
            rect.Inflate(-3, -3);
            int x = rect.Right;
            // Buttons are placed from the right edge leftward, each at most the text height tall
            // and top-aligned when multiline; ButtonSpace separates buttons, and ButtonTextSpace
            // separates the first button from the text.
            for (int i = m_buttons.Count - 1; i >= 0; i--)
            {
                UIButton button = m_buttons[i];
                button.Parent = this;
                Size size = button.GetOptimalSize();
                size.Height = Math.Min(size.Height, rect.Height);
                x -= size.Width;
                button.Bounds = new Rectangle(x, m_multiline ? rect.Y : rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
                x -= i > 0 ? m_buttonSpace : m_buttonTextSpace;
            }
            // The text area ends at the leftmost button, never narrower than zero.
            m_textRect = Rectangle.FromLTRB(rect.X, rect.Y, Math.Max(rect.X, x), rect.Bottom);
            // A new width changes word wrapping, so lines are rebuilt before the caret is scrolled
            // into view.
            BuildLines();
            ScrollToCaret();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Text set from outside may be shorter, so the anchor and caret are pulled back inside
            // it.
            m_anchor = Clamp(m_anchor);
            m_caret = Clamp(m_caret);
            BuildLines();
            ScrollToCaret();
            // Handlers run after the lines and positions match the new text.
            base.OnTextChanged(e);
        }

        protected virtual void OnButtonClick(UITextBoxButtonEventArgs e)
        {
            if (ButtonClick != null)
            {
                ButtonClick(this, e);
            }
        }

        private static StringFormat NewFormat()
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            return format;
        }

        private void Insert(string str, bool select)
        {
            // "\r\n" is replaced first so it becomes one '\n', not two.
            str = (str ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n');
            if (!m_multiline && str.IndexOf('\n') >= 0)
            {
                // A single-line box keeps only the first line of the input.
                str = str.Substring(0, str.IndexOf('\n'));
            }
            if (m_characterCasing == UITextBoxCharacterCasing.Upper)
            {
                str = str.ToUpper();
            }
            else if (m_characterCasing == UITextBoxCharacterCasing.Lower)
            {
                str = str.ToLower();
            }
            else if (m_characterCasing == UITextBoxCharacterCasing.Numeric)
            {
                // Numeric keeps only digits.
                str = new string(Array.FindAll(str.ToCharArray(), char.IsDigit));
            }
            int start = SelectionStart, length = SelectionLength;
            // Room is MaxLength minus the current length plus the selection being replaced: 10 - 8
            // + 2 = 4 characters; Math.Max(0, …) gives 0 when the text is already at or over the
            // limit.
            str = str.Substring(0, Math.Max(0, Math.Min(str.Length, m_maxLength - Text.Length + length)));
            Text = Text.Substring(0, start) + str + Text.Substring(start + length);
            // When select is set, the anchor stays at the start, so the inserted text ends up
            // selected; otherwise both end after it.
            m_anchor = select ? start : start + str.Length;
            MoveCaret(start + str.Length, true);
        }

        private void MoveCaret(int position, bool extend)
        {
            m_caret = Clamp(position);
            if (!extend)
            {
                m_anchor = m_caret;
            }
            ScrollToCaret();
        }

        private int Clamp(int position)
        {
            return Math.Max(0, Math.Min(Text.Length, position));
        }

        private void BuildLines()
        {
            string text = DisplayText;
            m_lines.Clear();
            m_lines.Add(0);
            // A single-line box skips the loop and keeps one line.
            for (int i = 0; m_multiline && i < text.Length; i++)
            {
                int start = m_lines[m_lines.Count - 1];
                if (text[i] == '\n')
                {
                    // The next line starts after the '\n', which stays at the end of its own line.
                    m_lines.Add(i + 1);
                }
                else if (m_wordWrap && text[i] != ' ' && i > start && Width(text.Substring(start, i - start + 1)) > m_textRect.Width)
                {
                    // Breaks after the last space in the line, or before this character when there is none.
                    int space = text.LastIndexOf(' ', i - 1, i - start);
                    // Breaking at space + 1 leaves the space at the end of the previous line.
                    m_lines.Add(space >= start ? space + 1 : i);
                }
            }
        }

        private int LineOf(int position)
        {
            // Scans back from the last line; a position equal to a line's start belongs to that
            // line, so the caret at a wrap point shows at the start of the next line.
            int line = m_lines.Count - 1;
            while (line > 0 && m_lines[line] > position)
            {
                line--;
            }
            return line;
        }

        private int LineEnd(int line)
        {
            string text = DisplayText;
            int end = line + 1 < m_lines.Count ? m_lines[line + 1] : text.Length;
            // A line ends where the next begins, or at the text's end, less a closing '\n'.
            return end > m_lines[line] && text[end - 1] == '\n' ? end - 1 : end;
        }

        private string LineText(int line)
        {
            return DisplayText.Substring(m_lines[line], LineEnd(line) - m_lines[line]);
        }

        private float CaretX(int position)
        {
            int start = m_lines[LineOf(position)];
            // The width from the line's start to the position.
            return Width(DisplayText.Substring(start, position - start));
        }

        private int PosAt(Point point)
        {
            // The line is taken from the y position and clamped to an existing line, so clicks
            // above or below pick the first or last.
            int line = (point.Y - TextTop + m_scrollY) / Font.Height;
            return PosAt(Math.Max(0, Math.Min(m_lines.Count - 1, line)), point.X - m_textRect.X + m_scrollX);
        }

        private int PosAt(int line, float x)
        {
            string text = LineText(line);
            int column = 0;
            // The column advances while a character's midpoint, (w(column) + w(column + 1)) / 2,
            // is left of x, so a click on a character's right half lands after it.
            while (column < text.Length && Width(text.Substring(0, column)) + Width(text.Substring(0, column + 1)) < 2 * x)
            {
                column++;
            }
            return m_lines[line] + column;
        }

        private float Width(string str)
        {
            // Empty text measures 0 without asking the measuring surface.
            return str.Length == 0 ? 0 : s_measure.MeasureString(str, Font, PointF.Empty, s_format).Width;
        }
    }
}
