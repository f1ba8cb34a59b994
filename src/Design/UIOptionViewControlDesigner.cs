/*
 * Design-time support for the option view control: the element control designer's sizing,
 * moving and property grid, with the control's sections edited through its Sections property.
 */
namespace Renvaren.UIElements.Controls.Design
{
    /// <exclude/>
    public class UIOptionViewControlDesigner : UIElementControlDesigner
    {
    }
}
