/*
 * Wraps a UIOptionView in a Windows Forms control so that the form designer and application code
 * can configure and drive it. The constructor passes a new UIOptionView to the base class and
 * keeps a typed reference to that same object. Every property, method and event then forwards to
 * that one instance, so this class adds no state of its own. The events use custom add and remove
 * accessors that store handlers on the inner view itself.
 */
namespace Renvaren.UIElements.Controls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using Renvaren.UIElements.Controls.Design;

    /// <summary>
    /// The Designer attribute gives this control its own design-time behaviour, and DefaultEvent
    /// makes a double-click in the designer create a ButtonStateChanged handler.
    /// </summary>
    [Designer(typeof(UIOptionViewControlDesigner), typeof(IDesigner))]
    [DefaultEvent("ButtonStateChanged")]
    public class UIOptionViewControl : UIElementControl 
    {
        /// <summary>
        /// Typed reference to the same object the base class exposes as UIControl. It is set once
        /// in the constructor and never reassigned, so each forwarding member works on that one
        /// instance.
        /// </summary>
        UIOptionView m_optionView;

        public UIOptionViewControl()
            :base(new UIOptionView())
        {
            // The cast relies on UIControl returning the UIOptionView handed to the base
            // constructor above; any other object would make it throw InvalidCastException.
            m_optionView = (UIOptionView)UIControl;
        }

        #region HeaderFont Property
        /// <summary>
        /// AmbientValue(null) lets the designer treat null as "take the font from elsewhere" rather
        /// than as a fixed value. Localizable(true) makes the font be written to resources when the
        /// form is localized.
        /// </summary>
        [AmbientValue(null)][CategoryAttribute("Appearance - Section")][LocalizableAttribute(true)]
        [DescriptionAttribute("The font used to display section header.")]
        public Font HeaderFont
        {
            get { return m_optionView.HeaderFont; }
            set { m_optionView.HeaderFont = value; }
        }
        #endregion

        #region HeaderForeColor Property
        /// <summary>
        /// Color.Empty is the ambient value here, so an empty colour is treated as unset rather
        /// than as a real colour to serialize.
        /// </summary>
        [AmbientValue(typeof(Color),"Empty")][CategoryAttribute("Appearance - Section")]
        [DescriptionAttribute("The color used to display section header.")]
        public Color HeaderForeColor
        {
            get { return m_optionView.HeaderForeColor; }
            set { m_optionView.HeaderForeColor = value; }
        }
        #endregion

        #region SelectedForeColor Property
        [AmbientValue(typeof(Color),"Empty")][CategoryAttribute("Appearance - Section")]
        [DescriptionAttribute("The color used to display row title when the row is selected.")]
        public Color SelectedForeColor
        {
            get { return m_optionView.SelectedForeColor; }
            set { m_optionView.SelectedForeColor = value; }
        }
        #endregion

        #region LabelFont Property
        /// <summary>
        /// Same ambient and localizable handling as HeaderFont; the value is forwarded without any
        /// check in this class.
        /// </summary>
        [AmbientValue(null)]
        [CategoryAttribute("Appearance - Section")][LocalizableAttribute(true)]
        [DescriptionAttribute("The font used to display row description.")]
        public Font LabelFont
        {
            get { return m_optionView.LabelFont; }
            set { 
                m_optionView.LabelFont = value;
              }
        }
        #endregion

        #region LabelForeColor Property
        [AmbientValue(typeof(Color),"Empty")]
        [CategoryAttribute("Appearance - Section")]
        [DescriptionAttribute("The color used to display row description.")]
        public Color LabelForeColor
        {
            get { return m_optionView.LabelForeColor; }
            set { m_optionView.LabelForeColor = value; }
        }
        #endregion

        #region SelectedLabelForeColor Property
        [AmbientValue(typeof(Color), "Empty")]
        [CategoryAttribute("Appearance - Section")]
        [DescriptionAttribute("The color used to display row description when the row is selected.")]
        public Color SelectedLabelForeColor
        {
            get { return m_optionView.SelectedLabelForeColor; }
            set { m_optionView.SelectedLabelForeColor = value; }
        }
        #endregion

        #region SectionBorderThickness Property
        /// <summary>
        /// Unlike the colour and font properties above, this has no ambient value or description,
        /// so the designer shows no help text and serializes whatever integer is set.
        /// </summary>
        [CategoryAttribute("Appearance - Section")]
        public int SectionBorderThickness
        {
            get { return m_optionView.SectionBorderThickness; }
            set { m_optionView.SectionBorderThickness = value; }
        }
        #endregion

        #region SectionBorderColor Property
        [CategoryAttribute("Appearance - Section")]
        public Color SectionBorderColor
        {
            get { return m_optionView.SectionBorderColor; }
            set { m_optionView.SectionBorderColor = value; }
        }
        #endregion

        #region OddRowColor Property
        [CategoryAttribute("Appearance - Section")]
        public Color OddRowColor
        {
            get { return m_optionView.OddRowColor; }
            set { m_optionView.OddRowColor = value; }
        }
        #endregion

        #region RowColor Property
        [CategoryAttribute("Appearance - Section")]
        public Color RowColor
        {
            get { return m_optionView.RowColor; }
            set { m_optionView.RowColor = value; }
        }
        #endregion

        #region SelectedRowColor Property
        [CategoryAttribute("Appearance - Section")]
        public Color SelectedRowColor
        {
            get { return m_optionView.SelectedRowColor; }
            set { m_optionView.SelectedRowColor = value; }
        }
        #endregion

        #region SectionRoundedCornerRadius Property
        [CategoryAttribute("Appearance - Section")]
        public int SectionRoundedCornerRadius
        {
            get { return m_optionView.SectionRoundedCornerRadius; }
            set { m_optionView.SectionRoundedCornerRadius = value; }
        }
        #endregion

        #region DefaultRowType Property
        /// <summary>
        /// The row type used by default for rows, forwarded as is; which rows use it is decided
        /// inside the inner view.
        /// </summary>
        [CategoryAttribute("Appearance - Section")]
        public OptionLabelType DefaultRowType
        {
            get { return m_optionView.DefaultRowType; }
            set { m_optionView.DefaultRowType = value; }
        }
        #endregion

        #region ShowSectionTitles Property
        /// <summary>
        /// Listed under Behavior rather than Appearance, so the designer groups it with ShowIcons
        /// and PageAnimationDelay.
        /// </summary>
        [CategoryAttribute("Behavior")]
        public bool ShowSectionTitles
        {
            get { return m_optionView.ShowSectionTitles; }
            set { m_optionView.ShowSectionTitles = value; }
        }
        #endregion

        #region ShowIcons Property
        [CategoryAttribute("Behavior")]
        public bool ShowIcons
        {
            get { return m_optionView.ShowIcons; }
            set { m_optionView.ShowIcons = value; }
        }
        #endregion

        #region PageAnimationDelay Property
        [CategoryAttribute("Behavior")]
        public int PageAnimationDelay
        {
            get { return m_optionView.PageAnimationDelay; }
            set { m_optionView.PageAnimationDelay = value; }
        }
        #endregion

        #region RowHeight Property
        /// <summary>
        /// The row height goes straight to the inner view with no range check in this control, so
        /// zero or negative values reach it unchanged.
        /// </summary>
        [CategoryAttribute("Appearance - Section")]
        public int RowHeight
        {
            get { return m_optionView.RowHeight; }
            set {
                m_optionView.RowHeight = value;
            }
        }
        #endregion

        #region IconAreaWidth Property
        [CategoryAttribute("Appearance - Section")]
        public int IconAreaWidth
        {
            get { return m_optionView.IconAreaWidth; }
            set { m_optionView.IconAreaWidth = value; }
        }
        #endregion
        
        #region Sections Property
        /// <summary>
        /// There is no setter, so the designer cannot replace the collection. Content visibility
        /// makes it serialize the items and add them into the existing collection instead.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        [CategoryAttribute("Appearance")]
        public OptionSectionCollection Sections
        {
            get { return m_optionView.Sections; }
        }
        #endregion

        #region TouchScrollFriction Property

        [Description("Specifies the physical friction that influences the speed of scrolling.")]
        [Category("Scrollbars")]
        public int TouchScrollFriction
        {
            get
            {
                return this.m_optionView.TouchScrollFriction;
            }
            set
            {
                this.m_optionView.TouchScrollFriction = value;
            }
        }
        #endregion

        #region TouchScrollSensitivity Property

        [Description("Parametric value for touch scroll.")]
        [Category("Scrollbars")]
        public int TouchScrollSensitivity
        {
            get
            {
                return this.m_optionView.TouchScrollSensitivity;
            }
            set
            {
                this.m_optionView.TouchScrollSensitivity = value;
            }
        }
        #endregion

        #region BounceMode Property

        /// <summary>
        /// The effect of each BounceMode value is defined by the scroll view.
        /// </summary>
        [Description("Specifies the bounce mode on document edges.")]
        [Category("Scrollbars")]
        public BounceMode BounceMode
        {
            get
            {
                return this.m_optionView.BounceMode;
            }
            set
            {
                this.m_optionView.BounceMode = value;
            }
        }
        #endregion

        #region AutoHideScrollers Property

        [Category("Scrollbars")]
        public bool AutoHideScrollers
        {
            get
            {
                return this.m_optionView.AutoHideScrollers;
            }
            set
            {
                this.m_optionView.AutoHideScrollers = value;
            }
        }
        #endregion

        #region ScrollBarsVisibility Property

        /// <summary>
        /// Uses the Windows Forms ScrollBars enumeration, so None, Horizontal, Vertical and Both
        /// are the values the designer offers.
        /// </summary>
        [Category("Scrollbars")]
        public ScrollBars ScrollBarsVisibility
        {
            get
            {
                return this.m_optionView.ScrollBarsVisibility;
            }
            set
            {
                this.m_optionView.ScrollBarsVisibility = value;
            }
        }
        #endregion

        #region HorizontalScrollBarSize Property

        [Category("Scrollbars")]
        public int HorizontalScrollBarSize
        {
            get
            {
                return this.m_optionView.HorizontalScrollBarSize;
            }
            set
            {
                this.m_optionView.HorizontalScrollBarSize = value;
            }
        }
        #endregion

        #region VerticalScrollBarSize Property

        [Category("Scrollbars")]
        public int VerticalScrollBarSize
        {
            get
            {
                return this.m_optionView.VerticalScrollBarSize;
            }
            set
            {
                this.m_optionView.VerticalScrollBarSize = value;
            }
        }
        #endregion

        /// <summary>
        /// The boolean comes straight from UIOptionView.Select; what true or false means is decided
        /// there.
        /// </summary>
        public bool Select(OptionLabel item)
        {
            return m_optionView.Select(item);
        }

        /// <summary>
        /// Returns the inner view's boolean result, unlike the UIElement overload below, which
        /// returns nothing.
        /// </summary>
        public bool EnsureVisible(OptionLabel item)
        {
            return m_optionView.EnsureVisible(item);
        }

        /// <summary>
        /// Overrides the base-class hook and hands any element to the inner view, so callers
        /// holding only a UIElement can still reveal it.
        /// </summary>
        public override void EnsureVisible(UIElement optionControl)
        {
            m_optionView.EnsureVisible(optionControl);
        }

        public override void EnsureVisibleFocusedElement()
        {
            // Treats the current selection as the focused element. Any result from the chosen
            // overload is dropped, since this method returns void.
            this.EnsureVisible(this.m_optionView.SelectedItem);
        }

        /// <summary>
        /// Page navigation is kept entirely by the inner view; this control only passes on its
        /// result.
        /// </summary>
        public bool BackToHomePage()
        {
            return m_optionView.BackToHomePage();
        }

        /// <summary>
        /// Steps back one page; the returned boolean is the inner view's, unchanged.
        /// </summary>
        public bool BackToPreviousPage()
        {
            return m_optionView.BackToPreviousPage();
        }

        /// <summary>
        /// No backing field exists here: subscribing through this control attaches the handler to
        /// the inner view's event, so its sender is whatever the inner view raises it with.
        /// </summary>
        public event UIOptionActionEventArgsHandler OptionPageChanging
        {
            add
            {
                m_optionView.OptionPageChanging += value;
            }
            remove
            {
                m_optionView.OptionPageChanging -= value;
            }
        }

        /// <summary>
        /// Raised by the inner view after the page change that OptionPageChanging announced; the
        /// handler is stored on the inner view as above.
        /// </summary>
        public event UIOptionActionEventArgsHandler OptionPageChanged
        {
            add
            {
                m_optionView.OptionPageChanged += value;
            }
            remove
            {
                m_optionView.OptionPageChanged -= value;
            }
        }

        /// <summary>
        /// Forms a before/after pair with ButtonStateChanged. Both share the handler type of the
        /// page events, so one method can serve all four.
        /// </summary>
        public event UIOptionActionEventArgsHandler ButtonStateChanging
        {
            add
            {
                m_optionView.ButtonStateChanging += value;
            }
            remove
            {
                m_optionView.ButtonStateChanging -= value;
            }
        }

        /// <summary>
        /// This is the DefaultEvent named on the class, the one the designer wires up on
        /// double-click.
        /// </summary>
        public event UIOptionActionEventArgsHandler ButtonStateChanged
        {
            add
            {
                m_optionView.ButtonStateChanged += value;
            }
            remove
            {
                m_optionView.ButtonStateChanged -= value;
            }
        }


        /// <summary>
        /// Unlike SelectionChanged below, this uses a dedicated handler type, so only the changing
        /// stage receives selection-specific arguments.
        /// </summary>
        public event UIOptionViewSelectionEventHandler SelectionChanging
        {
            add
            {
                m_optionView.SelectionChanging += value;
            }
            remove
            {
                m_optionView.SelectionChanging -= value;
            }
        }

        /// <summary>
        /// Handlers get plain EventArgs, so they must read the new selection from the control
        /// rather than from the arguments.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add
            {
                m_optionView.SelectionChanged += value;
            }
            remove
            {
                m_optionView.SelectionChanged -= value;
            }
        }
    }
}
