/*
 * Holds default CSS class names for a navigation bar, its child menus and its parent and nav
 * buttons, as constants visible only inside this assembly.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace EnhancedWebControls
{
    internal static class NavBarDefaultStyles
    {
        /// <summary>
        /// Being const, these strings are compiled into any code in the assembly that reads them.
        /// </summary>
        public const string CssClass = "EWC_Default_NavBarCssClass";
        public const string ChildMenuItemCssClass = "EWC_Default_ChildMenuItemCssClass";
        public const string ChildMenuCssClass = "EWC_Default_ChildMenuCssClass";
		/// <summary>
		/// Parent and nav buttons each have a base class plus selected and hover variants; only nav
		/// buttons add a press variant.
		/// </summary>
		public const string ParentButtonCssClass = "EWC_Default_ParentButtonCssClass";
		public const string ParentButtonSelectedCssClass = "EWC_Default_ParentButtonSelectedCssClass";
		public const string ParentButtonHoverCssClass = "EWC_Default_ParentButtonHoverCssClass";
		public const string NavButtonCssClass = "EWC_Default_NavButtonCssClass";
		public const string NavButtonSelectedCssClass = "EWC_Default_NavButtonSelectedCssClass";
		public const string NavButtonHoverCssClass = "EWC_Default_NavButtonHoverCssClass";
		public const string NavButtonPressCssClass = "EWC_Default_NavButtonPressCssClass";

    }
}
