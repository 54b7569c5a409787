/*
 * Renders its child controls inside a div that starts hidden and floats left, with the control's
 * ClientID as the div's id.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EnhancedWebControls
{
    /// <summary>
    /// Nested markup inside this control's tag is parsed as child controls, not as properties.
    /// </summary>
    [ParseChildren(false)]
    [PersistChildren(true)]
    class MessageTemplate : CompositeControl
    {

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            writer.AddAttribute("id", ClientID);
            writer.AddStyleAttribute("display", "none");
            writer.AddStyleAttribute("Float", "left");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            // Closes the div opened in RenderBeginTag, so the two overrides must stay paired.
            writer.RenderEndTag();
        }

    }
}
