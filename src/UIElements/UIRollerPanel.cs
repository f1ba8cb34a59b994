/*
 * A panel of rollers side by side. The panel keeps the settings that its rollers share (titles,
 * background, selection colour, cell size, friction) and hands them to each roller it holds; it
 * lays the rollers out in equal columns, hands each the input over it, and raises SelectionChanged,
 * with the roller as sender, when a roller's selection changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements.Design;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public class UIRollerPanel : UIControl
    {
        /// <exclude/>
        [Editor(typeof(UIRollerCollectionEditor), typeof(UITypeEditor))]
        public class UIRollerCollection : Collection<UIRoller>
        {
            /// <summary>
            /// The owning panel, through which every added or removed roller is attached or
            /// detached.
            /// </summary>
            private UIRollerPanel m_panel;

            public UIRollerCollection(UIRollerPanel panel)
            {
                m_panel = panel;
            }

            protected override void InsertItem(int index, UIRoller item)
            {
                // The base insert runs first, so the new roller is already in the list when Attach
                // re-applies settings and lays the rollers out.
                base.InsertItem(index, item);
                m_panel.Attach(item);
            }

            protected override void SetItem(int index, UIRoller item)
            {
                // The roller being replaced loses its parent and handler first; the new one is
                // then stored and attached.
                m_panel.Detach(this[index]);
                base.SetItem(index, item);
                m_panel.Attach(item);
            }

            protected override void RemoveItem(int index)
            {
                // The roller is taken before removal, because afterwards the index refers to
                // another roller; detaching last lets the layout run over the rollers that remain.
                UIRoller item = this[index];
                base.RemoveItem(index);
                m_panel.Detach(item);
            }

            protected override void ClearItems()
            {
                // The rollers are copied out so that each can be detached after the list is
                // emptied; each Detach re-applies settings and lays out again.
                UIRoller[] items = new UIRoller[Count];
                CopyTo(items, 0);
                base.ClearItems();
                foreach (UIRoller item in items)
                {
                    m_panel.Detach(item);
                }
            }
        }

        private UIRollerCollection m_rollers;
        /// <summary>
        /// Default shared settings, pushed to each roller by ApplySettings.
        /// </summary>
        private int m_touchScrollFriction = 10;
        private bool m_showRollerTitles;
        private RollerTitleTemplate m_titleTemplate = new RollerTitleTemplate();
        private UIBrush m_rollerBackground = new UIBrush(SystemColors.Window);
        private Color m_selectedForeColor = SystemColors.Highlight;
        private Size m_cellMinimumSize = new Size(40, 24);
        /// <summary>
        /// The roller that took the last mouse press; it gets every move and the release until the
        /// button comes up, even after the pointer leaves it.
        /// </summary>
        private UIRoller m_mouseRoller;

        /// <summary>
        /// Raised with the roller whose selection changed as the sender, not the panel.
        /// </summary>
        public event EventHandler SelectionChanged;

        public UIRollerPanel()
        {
            m_rollers = new UIRollerCollection(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIRollerCollection Rollers
        {
            get { return m_rollers; }
        }

        public int TouchScrollFriction
        {
            get { return m_touchScrollFriction; }
            // Each shared-setting setter pushes the new value to all rollers and lays them out
            // again.
            set { m_touchScrollFriction = value; ApplySettings(); }
        }

        public bool ShowRollerTitles
        {
            get { return m_showRollerTitles; }
            set { m_showRollerTitles = value; ApplySettings(); }
        }

        public Color TitleBackColor
        {
            get { return m_titleTemplate.BackColor; }
            // Only a repaint is needed: every roller holds this same template object, so the new
            // colour is already theirs.
            set { m_titleTemplate.BackColor = value; Invalidate(); }
        }

        public Color TitleForeColor
        {
            get { return m_titleTemplate.ForeColor; }
            set { m_titleTemplate.ForeColor = value; Invalidate(); }
        }

        public Font TitleFont
        {
            // The getter falls back to the panel's Font, but the template keeps null, so each
            // roller then draws its title in its own Font.
            get { return m_titleTemplate.Font ?? Font; }
            set { m_titleTemplate.Font = value; ApplySettings(); }
        }

        public UIBrush RollerBackground
        {
            get { return m_rollerBackground; }
            // A null brush is replaced by a new UIBrush.
            set { m_rollerBackground = value ?? new UIBrush(); ApplySettings(); }
        }

        public Color SelectedForeColor
        {
            get { return m_selectedForeColor; }
            set { m_selectedForeColor = value; ApplySettings(); }
        }

        public Size CellMinimumSize
        {
            get { return m_cellMinimumSize; }
            set { m_cellMinimumSize = value; ApplySettings(); }
        }

        private void Attach(UIRoller roller)
        {
            // Attaching sets the parent, subscribes to the roller's selection changes and
            // re-applies the shared settings to every roller.
            roller.Parent = this;
            roller.SelectionChanged += new EventHandler(Roller_SelectionChanged);
            ApplySettings();
        }

        private void Detach(UIRoller roller)
        {
            roller.Parent = null;
            // Removing a new delegate works because delegates compare equal by target and method.
            roller.SelectionChanged -= new EventHandler(Roller_SelectionChanged);
            ApplySettings();
        }

        private void ApplySettings()
        {
            foreach (UIRoller roller in m_rollers)
            {
                // Every roller gets the same values; TouchScrollPostpone is the panel's own
                // inherited setting.
                roller.TouchScrollFriction = m_touchScrollFriction;
                roller.ShowRollerTitles = m_showRollerTitles;
                roller.TitleTemplate = m_titleTemplate;
                roller.Background = m_rollerBackground;
                roller.SelectedForeColor = m_selectedForeColor;
                roller.CellMinimumSize = m_cellMinimumSize;
                roller.TouchScrollPostpone = TouchScrollPostpone;
            }
            // Layout is redone because titles and cell size change the rollers' sizes.
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout()
        {
            Rectangle rect = Padding.Deflate(Bounds);
            // The columns are equal in width, with each right edge taken as a fraction of the
            // whole so that remainders spread out: width 100 and 3 rollers give edges at 33, 66
            // and 100, so widths 33, 33 and 34. With no rollers the loop does not run, so there is
            // no division by zero.
            int count = m_rollers.Count, x = rect.X;
            for (int i = 0; i < count; i++)
            {
                int right = rect.X + rect.Width * (i + 1) / count;
                m_rollers[i].Bounds = new Rectangle(x, rect.Y, right - x, rect.Height);
                x = right;
            }
        }

        public override Size GetOptimalSize()
        {
            // Every column is given the widest optimal width and the tallest optimal height of any
            // roller; with no rollers the result is the padding alone.
            Size size = Size.Empty;
            foreach (UIRoller roller in m_rollers)
            {
                Size optimal = roller.GetOptimalSize();
                size = new Size(Math.Max(size.Width, optimal.Width), Math.Max(size.Height, optimal.Height));
            }
            return new Size(size.Width * m_rollers.Count + Padding.Left + Padding.Right, size.Height + Padding.Top + Padding.Bottom);
        }

        public override void OnPaint(Graphics g)
        {
            // The panel paints each roller with its own Graphics; each roller draws inside the
            // bounds that OnLayout gave it.
            foreach (UIRoller roller in m_rollers)
            {
                roller.OnPaint(g);
            }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // The press is captured by the roller under the pointer; over the padding there is
            // none, and the press is dropped.
            m_mouseRoller = RollerAt(e.Location);
            if (m_mouseRoller != null)
            {
                m_mouseRoller.OnMouseDown(e);
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            if (m_mouseRoller != null)
            {
                m_mouseRoller.OnMouseMove(e);
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (m_mouseRoller != null)
            {
                m_mouseRoller.OnMouseUp(e);
                // The capture ends on release, so the next press picks a roller again.
                m_mouseRoller = null;
            }
        }

        public override void OnMouseWheel(MouseEventArgs e)
        {
            // The wheel goes to the roller under the pointer, not to the captured one.
            UIRoller roller = RollerAt(e.Location);
            if (roller != null)
            {
                roller.OnMouseWheel(e);
            }
        }

        private UIRoller RollerAt(Point point)
        {
            // The first roller whose bounds contain the point; after layout the columns do not
            // overlap.
            foreach (UIRoller roller in m_rollers)
            {
                if (roller.Bounds.Contains(point))
                {
                    return roller;
                }
            }
            return null;
        }

        protected virtual void OnSelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(sender, e);
            }
        }

        private void Roller_SelectionChanged(object sender, EventArgs e)
        {
            // The roller's event is passed on unchanged, with the roller as sender.
            OnSelectionChanged(sender, e);
        }
    }
}
