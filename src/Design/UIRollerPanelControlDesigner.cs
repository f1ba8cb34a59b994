/*
 * Design-time support for the roller controls. UIRollerBaseDesigner removes the top and bottom
 * sizing handles, so on the design surface only width and position can change. When a panel
 * control is first dropped, UIRollerPanelControlDesigner creates one roller component through the
 * designer host. The roller's type comes from the collection editor of the Rollers property; the
 * new roller is hidden from the component tray and added to the collection. The designer also
 * reports the rollers as associated components, so design-surface operations that include
 * associated components, such as copying, take the rollers along.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UIElements.Controls.Design
{
	/// <exclude/>
	public class UIRollerBaseDesigner : UIElementControlDesigner
	{
        /// <exclude/>
        public UIRollerBaseDesigner()
        {
        }

		/// <exclude/>
		public override SelectionRules SelectionRules
		{
			get
			{
				SelectionRules selectionRules = base.SelectionRules;
				// We don't want to change the height of the child controls
				// we only want to change the width and location
				selectionRules &= ~SelectionRules.BottomSizeable;
				selectionRules &= ~SelectionRules.TopSizeable;
				return selectionRules;
			}
		}
	}

	/// <exclude/>
	public class UIRollerPanelControlDesigner : UIRollerBaseDesigner
	{
        /// <exclude/>
        public UIRollerPanelControlDesigner()
        {

        }
	
		/// <exclude/>
		public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
		{
			// The base runs first, so the control is already set up with its default values before
			// a roller is added.
			base.InitializeNewComponent(defaultValues);
			if(Component != null)
			{
				System.ComponentModel.PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this.Component);
				if(properties != null)
				{
					System.ComponentModel.PropertyDescriptor prop=properties["Rollers"];
					if (prop != null)
					{
						System.Collections.IList coll=prop.GetValue(Component) as System.Collections.IList;
						Renvaren.UIElements.Design.UIRollerCollectionEditor editor;
						// The roller type is taken from the editor's ItemType, so the first roller
						// is the same type the collection editor would add.
						editor=prop.GetEditor(typeof(System.Drawing.Design.UITypeEditor)) as Renvaren.UIElements.Design.UIRollerCollectionEditor;
						if(coll != null && editor != null)
						{
							Type type=editor.ItemType;
							if(type != null)
							{
                                // Created through the designer host, so the roller is sited in the
                                // design container and gets a name for generated code.
                                IComponent roller = this.DesignerHost.CreateComponent(type);
								if (this.DesignerHost != null && roller != null)
								{
                                    IComponentInitializer componentInitializer = this.DesignerHost.GetDesigner(roller) as IComponentInitializer;
									if (componentInitializer != null)
									{
										// Runs the new roller's own designer initialisation with
										// no default values, as happens when a component is
										// dropped from the toolbox.
										componentInitializer.InitializeNewComponent(null);
									}
                                    // DesignTimeVisible false keeps the roller out of the
                                    // component tray; it is reached through the Rollers collection
                                    // instead.
                                    TypeDescriptor.AddAttributes(roller, new DesignTimeVisibleAttribute(false));
									// If Rollers is missing, is not an IList, or has no
									// UIRollerCollectionEditor, no roller is created and the panel
									// starts empty.
									coll.Add(roller);
								}
							}
						}
					}

				}
			}
		}

		/// <exclude/>
        public override ICollection AssociatedComponents
        {
            get 
			{
                PropertyDescriptor rollers = TypeDescriptor.GetProperties(Component)["Rollers"];
                if (rollers != null) 
				{
                    IList list = rollers.GetValue(Component) as IList;
                    if (list != null) 
					{
                        // The rollers list is returned even when it is empty; the base result is
                        // used only when no Rollers list can be found.
                        return list;
                    }
                }
                return base.AssociatedComponents;
            }
        }
	}
}
