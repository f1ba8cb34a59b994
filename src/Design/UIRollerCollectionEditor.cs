/*
 * The collection editor of a roller panel's Rollers. Its ItemType tells the panel's designer which
 * roller type to create for a new panel.
 */
using System;
using System.ComponentModel.Design;

namespace Renvaren.UIElements.Design
{
    /// <exclude/>
    public class UIRollerCollectionEditor : CollectionEditor
    {
        public UIRollerCollectionEditor(Type type)
            : base(type)
        {
        }

        /// <summary>The type of the items the editor creates.</summary>
        public Type ItemType
        {
            get { return CollectionItemType; }
        }
    }
}
