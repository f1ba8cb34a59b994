/*
 * A roller: a vertical wheel of items whose middle cell is the selected one. Dragged, thrown or
 * turned by the wheel, it comes to rest with one item in the middle and selects it; a click on a
 * cell turns that cell to the middle. With EnableLoopScroll the items wrap round. Above the
 * wheel it may show its Title in the colours and font of its TitleTemplate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RollerTitleTemplate
    {
        /// <summary>
        /// Title band defaults: dark control background with the lightest control colour for the
        /// text.
        /// </summary>
        private Color m_backColor = SystemColors.ControlDark;
        private Color m_foreColor = SystemColors.ControlLightLight;
        /// <summary>
        /// A null font means the title is drawn in the roller's own Font (see TitleFont).
        /// </summary>
        private Font m_font;

        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set { m_foreColor = value; }
        }

        /// <summary>The title's font; when null, the roller's own.</summary>
        public Font Font
        {
            get { return m_font; }
            set { m_font = value; }
        }
    }

    /// <exclude/>
    public class UIRoller : UIListView
    {
        /// <summary>
        /// The second argument of ScrollTo; the same value is used for a click on a cell and for
        /// the snap after a stop.
        /// </summary>
        private const int SettleTime = 150;
        /// <summary>
        /// Kept non-null by the Title setter, so measuring and drawing always get a string.
        /// </summary>
        private string m_title = string.Empty;
        private bool m_showRollerTitles;
        private bool m_enableLoopScroll;
        /// <summary>
        /// A roller inside a UIRollerPanel is handed the panel's template object itself, so the
        /// panel's colour changes reach the roller without copying.
        /// </summary>
        private RollerTitleTemplate m_titleTemplate = new RollerTitleTemplate();

        public string Title
        {
            get { return m_title; }
            // A null title is stored as empty.
            set { m_title = value ?? string.Empty; Invalidate(); }
        }

        public bool ShowRollerTitles
        {
            get { return m_showRollerTitles; }
            // Layout is redone because TitleHeight, and so ContentRectangle, depends on this flag.
            set { m_showRollerTitles = value; PerformLayout(); Invalidate(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RollerTitleTemplate TitleTemplate
        {
            get { return m_titleTemplate; }
            // A null template is replaced by a fresh one, so TitleFont and OnPaint never
            // dereference null.
            set { m_titleTemplate = value ?? new RollerTitleTemplate(); Invalidate(); }
        }

        public bool EnableLoopScroll
        {
            get { return m_enableLoopScroll; }
            // GetOffsetOf depends on Loop, so the roller is moved back onto its selected item; a
            // negative SelectedIndex is treated as item 0.
            set { m_enableLoopScroll = value; ScrollOffset = GetOffsetOf(Math.Max(0, SelectedIndex)); }
        }

        public int TitleHeight
        {
            // The band is the title font's height plus 8 pixels; it is 0 when titles are hidden,
            // so no space is reserved for them.
            get { return m_showRollerTitles ? TitleFont.Height + 8 : 0; }
        }

        private Font TitleFont
        {
            get { return m_titleTemplate.Font ?? Font; }
        }

        protected override Rectangle ContentRectangle
        {
            get
            {
                // The title band is cut from the top of the padded bounds; Math.Min keeps the
                // height from going negative, e.g. padded height 20 with a 25-pixel title leaves a
                // content height of 0.
                Rectangle rect = Padding.Deflate(Bounds);
                int title = Math.Min(TitleHeight, rect.Height);
                return new Rectangle(rect.X, rect.Y + title, rect.Width, rect.Height - title);
            }
        }

        protected override int SlotOrigin
        {
            // Top of the middle cell, centred in the content area: top 30, height 100 and cell 24
            // give 30 + 38 = 68.
            get { return ContentRectangle.Top + (ContentRectangle.Height - CellHeight) / 2; }
        }

        protected override bool Loop
        {
            get { return m_enableLoopScroll; }
        }

        protected override float MaxOffset
        {
            // An offset of index * CellHeight puts that item in the middle, so the last item sets
            // the limit; an empty list gives Max(0, -CellHeight) = 0.
            get { return Math.Max(0, (Items.Length - 1) * CellHeight); }
        }

        /// <summary>The offset that puts the item in the middle; when looping, the nearest such.</summary>
        protected override float GetOffsetOf(int index)
        {
            // When looping, the item's copy nearest the current slot is chosen, so the wheel turns
            // the short way round. With 5 items, the current slot 12 and index 1, (12 - 1) / 5 =
            // 2.2 rounds to 2, so index 11 is used, one cell away instead of eleven. Math.Round
            // sends exact halves to the even number.
            int count = Items.Length;
            if (Loop && count > 0)
            {
                int slot = (int)Math.Round(ScrollOffset / CellHeight);
                index += (int)Math.Round((slot - index) / (double)count) * count;
            }
            return index * CellHeight;
        }

        protected override void OnItemClick(int index)
        {
            ScrollTo(GetOffsetOf(index), SettleTime);
        }

        /// <summary>
        /// After a drag or throw stops, the offset is snapped to the nearest whole cell: offset 70
        /// with cells of 24 gives 2.92, so 3 and offset 72.
        /// </summary>
        protected override void OnScrollStopped()
        {
            ScrollTo((float)Math.Round(ScrollOffset / CellHeight) * CellHeight, SettleTime);
        }

        protected override void OnScrollSettled()
        {
            // The selection is changed only when ItemOfSlot returns a non-negative index for the
            // slot now in the middle.
            int index = ItemOfSlot((int)Math.Round(ScrollOffset / CellHeight));
            if (index >= 0)
            {
                SetSelectedIndex(index);
            }
        }

        protected override void DrawItem(Graphics g, int index, Rectangle rect, bool selected)
        {
            // A disabled roller draws all items grey, before the selected colour or GetItemColor
            // are considered.
            Color color = !Enabled ? SystemColors.GrayText : selected ? SelectedForeColor : GetItemColor(index);
            // NoPrefix shows '&' literally, and EndEllipsis cuts text that is too long with an
            // ellipsis.
            TextRenderer.DrawText(g, GetItemText(index), Font, rect, color,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        /// <summary>The colour of an item outside the middle cell.</summary>
        protected virtual Color GetItemColor(int index)
        {
            return ForeColor;
        }

        public override Size GetOptimalSize()
        {
            // The width is widened to fit the title plus 12 pixels, and the height always gains
            // the title band.
            Size size = base.GetOptimalSize();
            if (m_showRollerTitles)
            {
                size.Width = Math.Max(size.Width, TextRenderer.MeasureText(m_title, TitleFont).Width + 12);
            }
            return new Size(size.Width, size.Height + TitleHeight);
        }

        public override void OnPaint(Graphics g)
        {
            // The lines are drawn after the base paint, so they lie over the items: two bound the
            // middle cell and one marks the right edge; Right - 1 is used because Right is
            // exclusive.
            base.OnPaint(g);
            Rectangle area = ContentRectangle;
            int top = SlotOrigin;
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                g.DrawLine(pen, area.Left, top, area.Right - 1, top);
                g.DrawLine(pen, area.Left, top + CellHeight, area.Right - 1, top + CellHeight);
                g.DrawLine(pen, area.Right - 1, area.Top, area.Right - 1, area.Bottom);
            }
            if (m_showRollerTitles)
            {
                // The title band sits just above ContentRectangle, at the top of the padded
                // bounds.
                Rectangle title = new Rectangle(area.X, area.Y - TitleHeight, area.Width, TitleHeight);
                using (SolidBrush brush = new SolidBrush(m_titleTemplate.BackColor))
                {
                    g.FillRectangle(brush, title);
                }
                TextRenderer.DrawText(g, m_title, TitleFont, title, m_titleTemplate.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
    }
}
