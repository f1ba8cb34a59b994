/*
 * The Windows Forms host of a list-like element. It keeps the element, typed, in m_listView for
 * the derived controls, which forward their members to it.
 */
using System.ComponentModel;
using Renvaren.UIElements;

namespace Renvaren.UIElements.Controls
{
    /// <exclude/>
    [ToolboxItem(false)]
    public class UIListViewControl : UIElementControl
    {
        internal UIListView m_listView;

        public UIListViewControl(UIListView element)
            : base(element)
        {
            m_listView = element;
        }
    }
}
