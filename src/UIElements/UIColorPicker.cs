/*
 * A drop-down box of colours: the box shows Color, and its drop-down, a UIColorForm, holds a
 * colour list; a click on a colour there sets Color and closes it. With EnableColorHistory the
 * colours chosen before are offered first in the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public class UIColorForm : UIControl
    {
        /// <summary>
        /// The only element this form shows. It is created with the form and disposed with it, and
        /// the form passes its paint and mouse calls straight to it.
        /// </summary>
        private UIColorList m_list = new UIColorList();

        public UIColorForm()
        {
            // Through this parent link the list takes the form's font, fore colour and enabled
            // state when it has none of its own. Its Invalidate also climbs to the form and on to
            // the form's host.
            m_list.Parent = this;
        }

        public UIColorList ColorListElement
        {
            get { return m_list; }
        }

        public override Size GetOptimalSize()
        {
            Size size = m_list.GetOptimalSize();
            // The width is the list's optimal width plus the padding. The height is the list's
            // optimal height times 8/5 in integer steps, plus the padding. For example, a 150x200
            // list with 2 px padding all round gives 154x324.
            return new Size(size.Width + Padding.Left + Padding.Right, size.Height * 8 / 5 + Padding.Top + Padding.Bottom);
        }

        protected override void OnLayout()
        {
            // Bounds and Padding both call PerformLayout when set, so changing either one places
            // the list again.
            m_list.Bounds = Padding.Deflate(Bounds);
        }

        public override void OnPaint(Graphics g)
        {
            m_list.OnPaint(g);
        }

        /// <summary>
        /// Mouse events pass on unchanged. The list's Bounds share the host's client coordinates
        /// with the form, so no offset is needed.
        /// </summary>
        public override void OnMouseDown(MouseEventArgs e)
        {
            m_list.OnMouseDown(e);
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            m_list.OnMouseMove(e);
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            m_list.OnMouseUp(e);
        }

        public override void OnMouseWheel(MouseEventArgs e)
        {
            m_list.OnMouseWheel(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The list is disposed only on an explicit Dispose. A finalizer run leaves it
                // alone.
                m_list.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <exclude/>
    public class UIColorPicker : UIBaseComboBox
    {
        /// <summary>
        /// One drop-down form is created per picker and reused for every drop-down.
        /// </summary>
        private UIColorForm m_colorForm = new UIColorForm();
        private ColorObject m_colorObject = new ColorObject(Color.Black);
        /// <summary>
        /// The most recent choice comes first, with at most one entry per ARGB value. When history
        /// is enabled, the list holds this same object rather than a copy.
        /// </summary>
        private ColorList m_history = new ColorList();
        private bool m_enableColorHistory;

        public UIColorPicker()
        {
            m_colorForm.ColorListElement.ColorClick += new EventHandler(List_ColorClick);
        }

        public UIColorForm ColorForm
        {
            get { return m_colorForm; }
        }

        public ColorObject ColorObject
        {
            get { return m_colorObject; }
            // Null becomes an empty ColorObject, so Color then reads Color.Empty.
            set { m_colorObject = value ?? new ColorObject(); Invalidate(); }
        }

        public Color Color
        {
            get { return m_colorObject.Color; }
            // A new ColorObject is made each time, so its name is derived from the colour again. A
            // name taken from a list entry is dropped.
            set { ColorObject = new ColorObject(value); }
        }

        public bool EnableColorHistory
        {
            get { return m_enableColorHistory; }
            // This is read only when the list drops down next, so no repaint is needed.
            set { m_enableColorHistory = value; }
        }

        protected override UIControl DropDownElement
        {
            get { return m_colorForm; }
        }

        protected override void DrawValue(Graphics g, Rectangle rect)
        {
            UIColorList list = m_colorForm.ColorListElement;
            // The box keeps the list's width but is at most 6 px shorter than the value area. For
            // example, an area 18 high with the default 24x16 box draws a 24x12 box.
            Size box = new Size(list.ColorBoxSize.Width, Math.Min(list.ColorBoxSize.Height, rect.Height - 6));
            // The cell starts 4 px further left because Draw indents the box by 4 px. This puts
            // the box at rect.X.
            m_colorObject.Draw(g, new Rectangle(rect.X - 4, rect.Y, rect.Width + 4, rect.Height), box, true, Font,
                Enabled ? ForeColor : SystemColors.GrayText);
        }

        /// <summary>Offers the history first, when enabled, and selects the current colour.</summary>
        protected override void OnDropDown(EventArgs e)
        {
            UIColorList list = m_colorForm.ColorListElement;
            // Assigning the history rebuilds the list's items, so choices made since the last
            // drop-down appear. Null gives an empty history.
            list.ColorHistory = m_enableColorHistory ? m_history : null;
            list.SelectColor(Color, true, 0);
            base.OnDropDown(e);
        }

        private void List_ColorClick(object sender, EventArgs e)
        {
            UIColorList list = m_colorForm.ColorListElement;
            // The list entry's name is copied along with its colour, so a chosen history entry
            // keeps its earlier name.
            ColorObject chosen = new ColorObject(list.SelectedColor);
            chosen.Name = list.SelectedColorName;
            ColorObject = chosen;
            // Any entry with the same ARGB value is removed before the choice goes in front. For
            // example, [Red, Blue] becomes [Blue, Red] when Blue is chosen, and Red and an unnamed
            // #FF0000 count as one entry.
            m_history.RemoveAll(delegate(ColorObject c) { return c.Color.ToArgb() == chosen.Color.ToArgb(); });
            m_history.Insert(0, chosen);
            DroppedDown = false;
        }
    }
}
