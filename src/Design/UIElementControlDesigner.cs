/*
 * Design-time base of the element controls. It offers the designer host service to the derived
 * designers, which create elements through it.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Renvaren.UIElements.Controls.Design
{
    /// <exclude/>
    public class UIElementControlDesigner : ControlDesigner
    {
        /// <exclude/>
        public IDesignerHost DesignerHost
        {
            get { return (IDesignerHost)GetService(typeof(IDesignerHost)); }
        }

        /// <exclude/>
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            // The base is not called: Mono's ControlDesigner.InitializeNewComponent throws
            // NotImplementedException, and a new element control has no default values to apply.
        }
    }
}
