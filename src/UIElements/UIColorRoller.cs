/*
 * Colour elements: a roller of colours and a scrolling list of colours. Each cell shows a box of
 * ColorBoxSize in its colour and, with ShowColorName, the colour's name. ColorObject is one such
 * colour, ColorList a list of them, built for a ColorPickerMode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public enum ColorPickerMode
    {
        /// <summary>
        /// NamedColors and SystemColors both draw on KnownColor, split by IsSystemColor.
        /// CustomColors uses the caller's own list.
        /// </summary>
        NamedColors,
        SystemColors,
        CustomColors
    }

    /// <exclude/>
    public class ColorObject
    {
        private Color m_color;
        /// <summary>
        /// The name is fixed when the object is built. Setting Color afterwards leaves it
        /// unchanged.
        /// </summary>
        private string m_name;

        public ColorObject()
            : this(Color.Empty)
        {
        }

        public ColorObject(Color color)
        {
            m_color = color;
            // Named and empty colours keep Color.Name, and any other colour takes its HTML form
            // without alpha. For example, FromArgb(255, 0, 128) gives "#FF0080".
            m_name = color.IsNamedColor || color.IsEmpty ? color.Name : ColorTranslator.ToHtml(color);
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public override string ToString()
        {
            return m_name;
        }

        /// <summary>Draws the colour box at the left of the cell and the name after it.</summary>
        internal void Draw(Graphics g, Rectangle cell, Size boxSize, bool showName, Font font, Color foreColor)
        {
            // The box sits 4 px in from the cell's left edge and is centred vertically. For
            // example, a 24 px cell with a 16 px box places it 4 px down, and a box taller than
            // the cell gets a negative offset.
            Rectangle box = new Rectangle(cell.X + 4, cell.Y + (cell.Height - boxSize.Height) / 2, boxSize.Width, boxSize.Height);
            using (SolidBrush brush = new SolidBrush(m_color))
            {
                g.FillRectangle(brush, box);
            }
            // The outline is drawn after the fill so that the fill does not cover it.
            g.DrawRectangle(Pens.Black, box);
            if (showName)
            {
                // The text starts 4 px after the box, and its width is clamped at 0. For example,
                // a cell ending at 100 with a box ending at 52 gives text from 56 to 100.
                Rectangle text = new Rectangle(box.Right + 4, cell.Y, Math.Max(0, cell.Right - box.Right - 4), cell.Height);
                // NoPrefix shows an ampersand as itself, and EndEllipsis cuts a name that does not
                // fit.
                TextRenderer.DrawText(g, m_name, font, text, foreColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
    }

    /// <exclude/>
    public class ColorList : List<ColorObject>
    {
        /// <summary>The colours of a mode: the named or the system colours, or a copy of the custom ones.</summary>
        internal static ColorList Create(ColorPickerMode mode, ColorList custom)
        {
            // A new list is built on each call. Custom colours are copied by reference, so adding
            // to or removing from the caller's list later does not change this one.
            ColorList list = new ColorList();
            if (mode == ColorPickerMode.CustomColors)
            {
                // In this mode the custom list must not be null, because AddRange throws
                // ArgumentNullException on null.
                list.AddRange(custom);
                return list;
            }
            foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
            {
                Color color = Color.FromKnownColor(known);
                // The flag comparison keeps the non-system known colours in NamedColors mode and
                // the system ones in SystemColors mode. Their order follows the KnownColor enum.
                if (color.IsSystemColor == (mode == ColorPickerMode.SystemColors))
                {
                    list.Add(new ColorObject(color));
                }
            }
            return list;
        }

        /// <summary>The index of the colour, matched by name when named, else by value; -1 when absent.</summary>
        internal int IndexOf(Color color)
        {
            for (int i = 0; i < Count; i++)
            {
                Color item = this[i].Color;
                // A named colour matches only an equal Color, so Color.Red does not find an entry
                // built from its ARGB value. An unnamed colour matches the first entry with the
                // same ARGB value, named or not. For example, FromArgb(255, 0, 0) finds Red.
                if (color.IsNamedColor ? item == color : item.ToArgb() == color.ToArgb())
                {
                    return i;
                }
            }
            // The search is linear and returns the first match, so a colour listed twice is found
            // at its earlier place.
            return -1;
        }
    }

    /// <exclude/>
    public class UIColorRoller : UIRoller
    {
        /// <summary>
        /// The roller has no mode setter, so it always shows the named colours.
        /// </summary>
        private ColorList m_colors = ColorList.Create(ColorPickerMode.NamedColors, null);
        private Size m_colorBoxSize = new Size(24, 16);
        private bool m_showColorName = true;

        public UIColorRoller()
        {
            // Items is a snapshot of m_colors with the same order, so SelectedIndex indexes both
            // alike.
            Items = m_colors.ToArray();
        }

        public Size ColorBoxSize
        {
            get { return m_colorBoxSize; }
            set { m_colorBoxSize = value; Invalidate(); }
        }

        public bool ShowColorName
        {
            get { return m_showColorName; }
            set { m_showColorName = value; Invalidate(); }
        }

        /// <summary>The selected colour, or Color.Empty when none is.</summary>
        public Color SelectedColorValue
        {
            // A SelectedIndex of -1 yields Color.Empty rather than an index error.
            get { return SelectedIndex >= 0 ? m_colors[SelectedIndex].Color : Color.Empty; }
            set { SelectColor(value, true, 0); }
        }

        public string SelectedColorName
        {
            get { return SelectedIndex >= 0 ? m_colors[SelectedIndex].Name : string.Empty; }
        }

        public void SelectColor(Color value, bool ensureVisible, int animationDelay)
        {
            // A colour that is absent gives -1, which is passed on unchanged.
            SelectItem(m_colors.IndexOf(value), ensureVisible, animationDelay);
        }

        public override int CellHeight
        {
            // A cell is at least the box height plus 4, giving 2 px above and below the box. For
            // example, a 16 px box needs at least 20 px.
            get { return Math.Max(base.CellHeight, m_colorBoxSize.Height + 4); }
        }

        protected override void DrawItem(Graphics g, int index, Rectangle rect, bool selected)
        {
            // A disabled roller is grey first. Otherwise the selected item takes
            // SelectedForeColor, and the rest take the roller's per-item colour.
            Color color = !Enabled ? SystemColors.GrayText : selected ? SelectedForeColor : GetItemColor(index);
            m_colors[index].Draw(g, rect, m_colorBoxSize, m_showColorName, Font, color);
        }
    }

    /// <exclude/>
    public class UIColorList : UIListView
    {
        private ColorPickerMode m_colorMode = ColorPickerMode.NamedColors;
        private ColorList m_customColorList = new ColorList();
        private ColorList m_colorHistory = new ColorList();
        /// <summary>
        /// This is the combined list, history first and then the mode's colours. It is rebuilt by
        /// the ColorMode setter, and its order matches Items.
        /// </summary>
        private ColorList m_colors;
        private Size m_colorBoxSize = new Size(24, 16);
        private bool m_showColorName = true;

        /// <summary>Raised when a click selects a colour.</summary>
        public event EventHandler ColorClick;

        public UIColorList()
        {
            // The setter builds m_colors, which stays null until then. Without this call
            // SelectedColor and DrawItem would index null.
            ColorMode = ColorPickerMode.NamedColors;
        }

        public ColorPickerMode ColorMode
        {
            get { return m_colorMode; }
            set
            {
                m_colorMode = value;
                m_colors = ColorList.Create(value, m_customColorList);
                // A colour found both in the history and among the mode's colours is listed twice.
                // IndexOf then selects the history copy.
                m_colors.InsertRange(0, m_colorHistory);
                Items = m_colors.ToArray();
            }
        }

        /// <summary>The colours shown in the CustomColors mode.</summary>
        public ColorList CustomColorList
        {
            get { return m_customColorList; }
            set
            {
                m_customColorList = value ?? new ColorList();
                // The same mode is assigned again to rebuild the items. Later in-place edits to
                // the list show only after the next setter call.
                ColorMode = m_colorMode;
            }
        }

        /// <summary>The colours offered before those of the mode, such as those chosen before.</summary>
        public ColorList ColorHistory
        {
            get { return m_colorHistory; }
            set
            {
                m_colorHistory = value ?? new ColorList();
                // As above, edits made to this list after assignment show only once a setter
                // rebuilds the items.
                ColorMode = m_colorMode;
            }
        }

        public Size ColorBoxSize
        {
            get { return m_colorBoxSize; }
            set { m_colorBoxSize = value; Invalidate(); }
        }

        public bool ShowColorName
        {
            get { return m_showColorName; }
            set { m_showColorName = value; Invalidate(); }
        }

        /// <summary>The selected colour, or Color.Empty when none is.</summary>
        public Color SelectedColor
        {
            get { return SelectedIndex >= 0 ? m_colors[SelectedIndex].Color : Color.Empty; }
            set { SelectColor(value, true, 0); }
        }

        public string SelectedColorName
        {
            get { return SelectedIndex >= 0 ? m_colors[SelectedIndex].Name : string.Empty; }
        }

        public void SelectColor(Color value, bool ensureVisible, int animationDelay)
        {
            SelectItem(m_colors.IndexOf(value), ensureVisible, animationDelay);
        }

        public override int CellHeight
        {
            get { return Math.Max(base.CellHeight, m_colorBoxSize.Height + 4); }
        }

        protected override void OnItemClick(int index)
        {
            // The index is selected before the event is raised, because handlers such as the
            // picker's read SelectedColor and SelectedColorName.
            SetSelectedIndex(index);
            if (ColorClick != null)
            {
                ColorClick(this, EventArgs.Empty);
            }
        }

        public override Size GetOptimalSize()
        {
            Size size = base.GetOptimalSize();
            // The added width is the box width plus 8, matching Draw's 4 px before the box and 4
            // px between box and text. For example, 80 becomes 112 with a 24 px box.
            return new Size(size.Width + m_colorBoxSize.Width + 8, size.Height);
        }

        protected override void DrawItem(Graphics g, int index, Rectangle rect, bool selected)
        {
            if (selected)
            {
                // The selected cell gets a light tint of SelectedForeColor (alpha 48) behind the
                // box and text.
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(48, SelectedForeColor)))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            // Unlike the roller, the list ignores GetItemColor and uses plain ForeColor for items
            // that are not selected.
            Color color = !Enabled ? SystemColors.GrayText : selected ? SelectedForeColor : ForeColor;
            m_colors[index].Draw(g, rect, m_colorBoxSize, m_showColorName, Font, color);
        }
    }
}
