/*
 * Renders its child content inside an absolutely positioned outer div and a relatively positioned
 * inner div that carries the offset and z-index. The content can be framed by header, content and
 * footer divs chosen by CSS class. RenderBeginTag and RenderEndTag open and close these in
 * matching order, so the child controls render between them. For Internet Explorer 6 or lower,
 * outside design mode, it also writes a hidden iframe and swaps in the legacy CSS classes when
 * they are set. It then registers a script that sizes and places that iframe under the inner div,
 * at a z-index 9 lower, when the page starts. Hidden is kept in view state; the other settings are
 * plain fields.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

namespace EnhancedWebControls
{
    /// <summary>
    /// An extensible UI panel that provides a "layered" look to a block of content output for any particular page.
    /// </summary>
    [ParseChildren(false)]
    [PersistChildren(true)]
    public class PopUpPanel : CompositeControl
    {
        private string _legacyHeaderCssClass;
        private string _legacyContentCssClass;
        private string _legacyFooterCssClass;
        private string _headerCssClass;
        private string _contentCssClass;
        private string _footerCssClass;
        /// <summary>
        /// Written unchanged into the iframe's src attribute; no path is added to it here.
        /// </summary>
        private string _iframeSrc;
        private Unit _horizontalRelativePosition;
        private Unit _verticalRelativePosition;
        /// <summary>
        /// Defaults to 0 and is written as the inner div's z-index.
        /// </summary>
        private int _popupZindex;

        /// <summary>
        /// Gets or sets the textarea CssClass to be applied to the PopUpPanel header when in IE6 or below
        /// </summary>
        /// <value>The legacy textarea CssClass.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public string LegacyHeaderBackgroundCssClass
        {
            get { return _legacyHeaderCssClass; }
            set { _legacyHeaderCssClass = value; }
        }

        /// <summary>
        /// Gets or sets the Content CssClass to be applied to the PopUpPanel content when in IE6 or below
        /// </summary>
        /// <value>The Legacy Content CssClass.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public string LegacyContentBackgroundCssClass
        {
            get { return _legacyContentCssClass; }
            set { _legacyContentCssClass = value; }
        }

        /// <summary>
        /// Gets or sets the footer CssClass to be applied to the PopUpPanel footer when in IE6 or below 
        /// </summary>
        /// <value>The Legacy Footer textarea CssClass.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public string LegacyFooterBackgroundCssClass
        {
            get { return _legacyFooterCssClass; }
            set { _legacyFooterCssClass = value; }
        }

        /// <summary>
        /// Gets or sets the CssClass to be applied to the textarea section of the PopUpPanel.
        /// </summary>
        /// <value>The textarea CssClass.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public string HeaderBackgroundCssClass
        {
            get { return _headerCssClass; }
            set { _headerCssClass = value; }
        }

        /// <summary>
        /// Gets or sets the CssClass to be applied to the Content section of the panel.
        /// </summary>
        /// <value>The Content CssClass.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public string ContentBackgroundCssClass
        {
            get { return _contentCssClass; }
            set { _contentCssClass = value; }
        }

        /// <summary>
        /// Gets or sets the CssClass to be applied to the footer section of the panel.
        /// </summary>
        /// <value>The footer textarea CssClass.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public string FooterBackgroundCssClass
        {
            get { return _footerCssClass; }
            set { _footerCssClass = value; }
        }

        /// <summary>
        /// Gets or sets the file name to use for the legacy iframe. Ex: legacyiframe.htm.  Do not use the web application relative syntax, just the name of the iframe.
        /// The file must exist in the resources directory or an http 404 error will be displayed.  
        /// </summary> 
        /// <value>A blank html document, with no markup, simply pass this through with the application.</value>
        public string LegacyIFrameSrc
        {
            get { return _iframeSrc; }
            set { _iframeSrc = value; }
        }

        /// <summary>
        /// Gets or sets the horizontal position relative to where the mouse current is.
        /// </summary>
        /// <value>The horizontal position.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public Unit HorizontalRelativePosition
        {
            get { return _horizontalRelativePosition; }
            set { _horizontalRelativePosition = value; }
        }

        /// <summary>
        /// Gets or sets the vertical position relative to where the mouse current is.
        /// </summary>
        /// <value>The vertical position.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Localizable(true)]
        public Unit VerticalRelativePosition
        {
            get { return _verticalRelativePosition; }
            set { _verticalRelativePosition = value; }
        }

        /// <summary>
        /// Gets or sets the popup Z-index... good for when you "show" a dialog in an UpdatePanel on what else is on the page.
        /// The legacy iframe will actually use an Z-Index val which is 9 lower than this value, for IE rendering purposes.
        /// </summary>
        /// <value>The z-index.</value>
        public int PopupZIndex
        {
            get { return _popupZindex; }
            set { _popupZindex = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this panel is rendered in the hidden style.
        /// </summary>
        /// <value><c>true</c> if hidden; otherwise, <c>false</c>.</value>
        public bool Hidden
        {
            set
            {
                ViewState["Hidden"] = value;
            }
            get
            {
                // Reading Hidden before it is ever set stores false in view state, so the cast
                // below always has a bool to read.
                if (ViewState["Hidden"] == null)
                    ViewState["Hidden"] = false;

                return (bool)ViewState["Hidden"];

            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // The children are ensured before the base pre-render step and the script
            // registration.
            EnsureChildControls();
            base.OnPreRender(e);
            ApplyClientScriptsToPage();
        }

        public override void RenderBeginTag(HtmlTextWriter writer)
        {
            writer.AddAttribute("id", ClientID);
            // position:absolute is written into the control's own Style collection, so it is
            // emitted together with the other Style entries in the loop below.
            Style["position"] = "absolute";
            // A hidden panel is still written to the page, only with display:none.
            if (Hidden)
                Style["display"] = "none";

            // Each Style entry is copied by name, so styles set by the caller, such as width, end
            // up on the outer div along with position and display.
            foreach (string key in Style.Keys)
            {
                writer.AddStyleAttribute(key, Style[key]);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The inner div's id is ClientID plus _popupdiv. The startup script looks the div up
            // by this id, so the suffixes here, in RenderIframeForLegacy and in the registered
            // call must stay the same.
            writer.AddAttribute("id", ClientID +"_popupdiv");
            writer.AddStyleAttribute("position", "relative");
            // Offsets are applied only when set. An empty Unit leaves left or top out, so the
            // inner div keeps its natural place inside the outer one.
            if (!HorizontalRelativePosition.IsEmpty)
                writer.AddStyleAttribute("left", HorizontalRelativePosition.ToString());
            if (!VerticalRelativePosition.IsEmpty)
                writer.AddStyleAttribute("top", VerticalRelativePosition.ToString());

            // Always written, even when PopupZIndex is 0.
            writer.AddStyleAttribute("z-index", PopupZIndex.ToString());

            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // The iframe comes first inside the inner div, so the header and content are written
            // after it.
            RenderIframeForLegacy(writer);

            // The header is an empty div used only for its background class. No header div is
            // written when the chosen class is null or empty.
            if (!string.IsNullOrEmpty(GetHeaderClass()))
            {
                writer.AddAttribute("class", GetHeaderClass());
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }

            //Begin the "Content" panel div 
            if (!string.IsNullOrEmpty(GetContentClass()))
            {
                // The content div is opened only when a content class exists. RenderEndTag makes
                // the same test to decide whether to close it, so both calls must see the same
                // class.
                writer.AddAttribute("class", GetContentClass());
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }
        }

        public override void RenderEndTag(HtmlTextWriter writer)
        {
            //Closex off the "Content" panel div 
            if (!string.IsNullOrEmpty(GetContentClass()))
                writer.RenderEndTag();
            
            // Like the header, the footer is an empty div; it is written after the content div
            // closes.
            if (!string.IsNullOrEmpty(GetFooterClass()))
            {
                writer.AddAttribute("class", GetFooterClass());
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            
            // Closes the inner div first, then the outer div, both opened in RenderBeginTag.
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        private void RenderIframeForLegacy(HtmlTextWriter writer)
        {
            // Only for IE6 and lower; other browsers, and design mode, get no iframe.
            if (!DesignMode && WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser))
            {
                writer.AddAttribute("id", ClientID + "_iframe");
                writer.AddAttribute("src", LegacyIFrameSrc);
                writer.AddStyleAttribute("position", "absolute");
                // The iframe starts hidden and unsized. The startup script makes it visible and
                // copies the inner div's position and size onto it.
                writer.AddStyleAttribute("visibility", "hidden");
                writer.AddStyleAttribute("filter", "mask()");
                writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
                writer.RenderEndTag();
            
            }
        }
        
        private void ApplyClientScriptsToPage()
        {
            if (!DesignMode && WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser))
            {
                string scriptKey = "MoveIframeScript";
                string startupScriptKey = this.ClientID + "_InstanceStartupScript";

                // The function is shared by all panels on the page, so it is registered once under
                // a fixed key. Each panel registers its own startup call, keyed by its ClientID.
                if (!Page.ClientScript.IsClientScriptBlockRegistered(scriptKey))
                {
                    
                    StringBuilder buffer = new StringBuilder();
                    buffer.AppendLine("function movePopUpIframe(divID, frameID){");
                    buffer.AppendLine("var elem = document.getElementById(divID);");
                    buffer.AppendLine("var frame = document.getElementById(frameID);");
                    buffer.AppendLine("frame.style.visibility='visible';");
                    buffer.AppendLine("frame.style.left = elem.offsetLeft + 'px';");
                    buffer.AppendLine("frame.style.top = elem.offsetTop + 'px';");
                    buffer.AppendLine("frame.style.height = elem.offsetHeight + 'px';");
                    buffer.AppendLine("frame.style.width = elem.offsetWidth + 'px';");
                    // In script, elem.style.zIndex is a string and the subtraction turns it into a
                    // number, so a z-index of 100 gives the iframe 91.
                    buffer.AppendLine("frame.style.zIndex = elem.style.zIndex - 9;");
                    buffer.AppendLine("}");

                    // Registered through ScriptManager, so the script also reaches the browser on
                    // asynchronous UpdatePanel post-backs.
                    ScriptManager.RegisterClientScriptBlock(Page,GetType(), scriptKey, buffer.ToString(), true);
                }

                if (!Page.ClientScript.IsStartupScriptRegistered(startupScriptKey))
                    ScriptManager.RegisterStartupScript(Page, GetType(), startupScriptKey, "movePopUpIframe('" + ClientID + "_popupdiv','" + ClientID + "_iframe');", true);
            }
        }

        private string GetHeaderClass()
        {
            // The legacy class is used only for IE6 or lower, outside design mode, and only when
            // it is set. Otherwise the normal class is returned, which may itself be empty.
            if (!DesignMode && WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser) &&
                !string.IsNullOrEmpty(LegacyHeaderBackgroundCssClass))
                return LegacyHeaderBackgroundCssClass;
            else
                return HeaderBackgroundCssClass;
        }

        private string GetFooterClass()
        {
            if (!DesignMode && WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser) &&
                            !string.IsNullOrEmpty(LegacyFooterBackgroundCssClass))
                return LegacyFooterBackgroundCssClass;
            else
                return FooterBackgroundCssClass;
        }

        private string GetContentClass()
        {
            if (!DesignMode && WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser) &&
                            !string.IsNullOrEmpty(LegacyContentBackgroundCssClass))
                return LegacyContentBackgroundCssClass;
            else
                return ContentBackgroundCssClass;
        }


    }
}
