/*
 * Holds default CSS class names and default sizes for a labeled input as compile-time constants,
 * visible only inside this assembly.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace EnhancedWebControls
{
    internal static class LabeledInputDefaultStyles
    {
        /// <summary>
        /// Each name carries the EWC_Default_ prefix and marks one part or state: the label, text
        /// box, drop-down, description or calendar icon.
        /// </summary>
        public const string CssClass = "EWC_Default_LabeledInputCssClass";
		public const string LabelModeCssClass = "EWC_Default_LabelModeCssClass";
		public const string ErrorLabelCssClass = "EWC_Default_ErrorLabelCssClass";
		public const string ActiveLabelCssClass = "EWC_Default_ActiveLabelCssClass";
		public const string LabelCssClass = "EWC_Default_LabelCssClass";
		public const string ErrorTextBoxCssClass = "EWC_Default_ErrorTextBoxCssClass";
		public const string EmptyTextBoxCssClass = "EWC_Default_EmptyTextBoxCssClass";
		public const string TextBoxCssClass = "EWC_Default_TextBoxCssClass";
		public const string ActiveTextBoxCssClass = "EWC_Default_ActiveTextBoxCssClass";
		public const string DropDownCssClass = "EWC_Default_DropDownCssClass";
		public const string DescriptionLabelCssClass = "EWC_Default_DescriptionLabelCssClass";
		public const string CalendarIconCssClass = "EWC_Default_CalendarIconCssClass";

        /// <summary>
        /// These double constants are written as float literals; 100 and 180 are exact in both
        /// types, so conversion keeps them unchanged.
        /// </summary>
        public const double DefaultLabelWidth = 100.0f;
        public const double DefaultFieldWidth = 180.0f;
        public const double DefaultTextAreaHeight = 100.0f;
    }
}
