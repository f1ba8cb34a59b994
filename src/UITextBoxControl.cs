/*
 * Exposes a custom-drawn text box element as a Windows Forms control. The constructor creates a
 * UITextBox, hands it to the base class and keeps it, cast back, in m_textBox. Almost every
 * property, every method and the ButtonClick event then forward directly to that element, so
 * caret, selection, paste and inline-button behaviour live there. Attributes on the members decide
 * what the Properties window shows and what the designer writes. Runtime-only selection state is
 * hidden, while settings carry DefaultValue values that the designer compares against.
 */
namespace Renvaren.UIElements.Controls
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
	using Renvaren.UIElements;

    [Docking(DockingBehavior.Never)]
    public class UITextBoxControl : UIElementControl
    {
        /// <summary>
        /// The element is created here and then read back through the base's UIControl property,
        /// cast with as to reach the text-box members.
        /// </summary>
        public UITextBoxControl() : base(new UITextBox())
		{
        	m_textBox = UIControl as UITextBox;
		}

    	/// <summary>
    	/// DefaultValue does not set the value. It only tells the designer which value to leave out
    	/// of designer code and show unbolded, so it holds only if the element starts at true.
    	/// </summary>
    	[Category("Behavior"), DefaultValue(true), Description("Indicates if return characters are accepted as input for multiline edit controls.")]
		public bool AcceptsReturn
		{
            get
			{
                return this.m_textBox.AcceptsReturn;
            }

            set
            {
                this.m_textBox.AcceptsReturn = value;
            }
        }


        /// <summary>
        /// Selection members are hidden and not serialized, because they describe runtime state and
        /// are read and written only from code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionStart
        {
            get
            {
                return m_textBox.SelectionStart;
            }
            set
            {
                m_textBox.SelectionStart = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionLength
        {
            get
            {
                return m_textBox.SelectionLength;
            }
            set
            {
                m_textBox.SelectionLength = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedText
        {
            get
            {
                return m_textBox.SelectedText;
            }
            set
            {
                m_textBox.SelectedText = value;
            }
        }

        [Category("Behavior"), DefaultValue(true), Description("Indicates that the selection should be hidden when the edit control loses focus.")]
        public bool HideSelection
        {
            get
            {
                return m_textBox.HideSelection;
            }
            set
            {
                m_textBox.HideSelection = value;
            }
        }

        /// <summary>
        /// The designer's colour converter turns this string into the Highlight system colour,
        /// which it then compares with the element's value.
        /// </summary>
        [Category("Appearance"), DefaultValue( typeof(Color), "Highlight"), Description("The background color used to display selected text in the control.")]
        public Color SelectedBackColor
        {
            get
            {
                return m_textBox.SelectedBackColor;
            }
            set
            {
                m_textBox.SelectedBackColor = value;
            }
        }

        [Category("Appearance"), DefaultValue( typeof(Color), "HighlightText"), Description("The foreground color used to display selected text in the control.")]
        public Color SelectedForeColor
        {
            get
            {
                return m_textBox.SelectedForeColor;
            }
            set
            {
                m_textBox.SelectedForeColor = value;
            }
        }

        /// <summary>
        /// Virtual, so derived controls can change how the hint text is read or stored. The base
        /// version keeps it on the element.
        /// </summary>
        [Category("Appearance"), DefaultValue(""), Description("The default text contained in the control when the Text is empty.")]
        public virtual string DefaultText
        {
            get
            {
                return m_textBox.DefaultText;
            }
            set
            {
                m_textBox.DefaultText = value;
            }
        }

        /// <summary>
        /// No DefaultValue is given, so the designer writes this mode into designer code on every
        /// save.
        /// </summary>
        [Category("Appearance"), Description("Determines whether the default text is visible or hidden.")]
        public UITextBoxDefaultTextVisibleMode DefaultTextVisibleMode
        {
            get
            {
                return m_textBox.DefaultTextVisibleMode;
            }
            set
            {
                m_textBox.DefaultTextVisibleMode = value;
            }
        }

        [Category("Appearance"), DefaultValue(typeof(Color), "GrayText"), Description("The color used to display default text in the control.")]
        public Color DefaultTextColor
        {
            get
            {
                return m_textBox.DefaultTextColor;
            }
            set
            {
                m_textBox.DefaultTextColor = value;
            }
        }

        /// <summary>
        /// The designer parses this string with its font converter and compares the element's font
        /// against the result to decide whether to serialize it.
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt, style=Italic"), Description("The font used to display default text in the control.")]
        public Font DefaultTextFont
        {
            get
            {
                return m_textBox.DefaultTextFont;
            }
            set
            {
                m_textBox.DefaultTextFont = value;
            }
        }

        [Category("Appearance"), DefaultValue(2), Description("The width, in pixels, of the caret in the edit control.")]
        public int CaretWidth
        {
            get
            {
                return m_textBox.CaretWidth;
            }
            set
            {
                m_textBox.CaretWidth = value;
            }
        }

        [Category("Appearance"), DefaultValue(typeof(Color), "WindowText"), Description("The color of the caret in the edit control.")]
        public Color CaretColor
        {
            get
            {
                return m_textBox.CaretColor;
            }
            set
            {
                m_textBox.CaretColor = value;
            }
        }

        [Category("Behavior"), DefaultValue(false), Description("Controls whether the text of the edit control can span more than one line.")]
        public bool Multiline
        {
            get
            {
                return m_textBox.Multiline;
            }
            set
            {
                m_textBox.Multiline = value;
            }
        }

        [Category("Behavior"), DefaultValue(true), Description("Indicates if lines are automatically word-wrapped for multiline edit controls.")]
        public bool WordWrap
        {
            get
            {
                return m_textBox.WordWrap;
            }
            set
            {
                m_textBox.WordWrap = value;
            }
        }

        [Category("Behavior"), DefaultValue(false), Description("Controls whether the text in the edit control can be changed or not.")]
        public bool ReadOnly
        {
            get
            {
                return m_textBox.ReadOnly;
            }
            set
            {
                m_textBox.ReadOnly = value;
            }
        }

        [Category("Behavior"), DefaultValue( 32767), Description("Specifies the maximum number of characters that can be entered into the edit control.")]
        public int MaxLength
        {
            get
            {
                return m_textBox.MaxLength;
            }
            set
            {
                m_textBox.MaxLength = value;
            }
        }

        [Category("Behavior"), Description("Indicates if all characters should be left alone, converted to uppercase or lowercase, or restricted to numeric.")]
        public UITextBoxCharacterCasing CharacterCasing
        {
            get
            {
                return m_textBox.CharacterCasing;
            }
            set
            {
                m_textBox.CharacterCasing = value;
            }
        }

        /// <summary>
        /// The default is the null character, so only a different character set in the designer is
        /// serialized.
        /// </summary>
        [Category("Behavior"), DefaultValue('\x0000'), Description("Indicates the character to display for password input.")]
        public char PasswordChar
        {
            get
            {
                return m_textBox.PasswordChar;
            }
            set
            {
                m_textBox.PasswordChar = value;
            }
        }
        
        /// <summary>
        /// There is no setter, so the collection belongs to the element. Content visibility makes
        /// the designer write code that adds each button to that collection rather than assigning a
        /// new one.
        /// </summary>
        [Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("The collection of UIButons that are shown in edit control.")]
        public UITextBoxButtonCollection Buttons
        {
            get
            {
                return m_textBox.Buttons;
            }
        }

        [Category("Behavior"), DefaultValue(5), Description("The space between buttons.")]
        public int ButtonSpace
        {
            get
            {
                return m_textBox.ButtonSpace;
            }
            set
            {
                m_textBox.ButtonSpace = value;
            }
        }

        [Category("Behavior"), DefaultValue(5), Description("The space between buttons and text.")]
        public int ButtonTextSpace
        {
            get
            {
                return m_textBox.ButtonTextSpace;
            }
            set
            {
                m_textBox.ButtonTextSpace = value;
            }
        }

        /// <summary>
        /// Takes an element-level UIButton, not a form button. The ShouldSerialize and Reset pair
        /// below treats null as the unset state.
        /// </summary>
        [Category("Behavior"), Description("The accept button of the edit control.If this is set, the button is 'clicked' whenever the user presses the 'ENTER' key.")]
        public UIButton AcceptButton
        {
            get
            {
                return m_textBox.AcceptButton;
            }
            set
            {
                m_textBox.AcceptButton = value;
            }
        }

        /// <summary>
        /// The designer finds these by name. A non-null accept button is written to designer code,
        /// and Reset in the Properties window clears it to null.
        /// </summary>
        protected virtual bool ShouldSerializeAcceptButton()
        {
            return (AcceptButton != null);
        }

        public virtual void ResetAcceptButton()
        {
            AcceptButton = null;
        }

        /// <summary>
        /// Made browsable and visible to serialization, so the text appears in the Properties
        /// window and is saved to designer code. Reads and writes still go to the inherited
        /// property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true)]
        override public string Text
		{
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
		
		/// <summary>
		/// A read-only view of the element's selection state. It is hidden, so it is never
		/// serialized.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTextSelection
		{
            get
			{
                return this.m_textBox.IsTextSelection;
            }
        }

        [Category("Behavior")]
        public UITextBoxSelectionMode TextSelectionMode
        {
            get
            {
                return this.m_textBox.TextSelectionMode;
            }
            set
            {
                this.m_textBox.TextSelectionMode = value;
            }
        }

        /// <summary>
        /// Selects from index 0 for the length of this control's Text. For example, the text
        /// "Hello" gives Select(0, 5).
        /// </summary>
        public void SelectAll()
        {
            m_textBox.Select(0, Text.Length);
        }

        /// <summary>
        /// Passes the start and length to the element without checks, so any range handling happens
        /// there.
        /// </summary>
        public void Select(int selStart, int selLength)
        {
            this.m_textBox.Select(selStart, selLength);
        }

        /// <summary>
        /// This call and EndTextSelection forward to the element and keep no logic or state in this
        /// control.
        /// </summary>
        public void BeginTextSelection()
        {
            this.m_textBox.BeginTextSelection();
        }

        public void EndTextSelection()
        {
            this.m_textBox.EndTextSelection();
        }

        /// <summary>
        /// The three Paste overloads map one to one onto the element's overloads, and the
        /// two-argument form also passes the selectStr flag.
        /// </summary>
        public void Paste()
        {
            this.m_textBox.Paste();
        }

        public void Paste(string str)
        {
            this.m_textBox.Paste(str);
        }

        public void Paste(string str, bool selectStr)
        {
            this.m_textBox.Paste(str, selectStr);
        }

        public void ScrollToCaret()
        {
            this.m_textBox.ScrollToCaret();
        }

        /// <summary>
        /// The custom accessors store handlers on the element itself. Unlike the combo-box events,
        /// they are not re-raised here, and handlers receive whatever sender the element passes.
        /// </summary>
        [Category("Action"), Description("Occurs when the button is clicked.")]
        public event UITextBoxButtonEventHandler ButtonClick
        {
            add
            {
                this.m_textBox.ButtonClick += value;
            }
            remove
            {
                this.m_textBox.ButtonClick -= value;
            }
        }
		
		/// <summary>
		/// With no element, reads return false and writes are ignored.
		/// </summary>
		[Category("Behavior"), Description("Set or get flag indication, that scroll bars should hide automatically few seconds after scroll finished.")]
		public bool AutoHideScrollers
		{
			get 
			{
				if(m_textBox==null) 
					return false;
			    return m_textBox.AutoHideScrollers;
			}
			set 
			{
                if (m_textBox != null)
                    m_textBox.AutoHideScrollers = value;
			}
		}

        /// <summary>
        /// A typed reference to the same element the base holds, so every member can reach the
        /// text-box API without casting.
        /// </summary>
        private UITextBox m_textBox;
    }
}
