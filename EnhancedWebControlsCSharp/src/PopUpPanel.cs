/*
 * Wraps child markup in a floating popup box. RenderBeginTag opens a zero-height, full-width outer
 * div, an absolutely positioned div and a relatively positioned popup div that is offset and
 * stacked by the position and z-index properties, then the optional header and content divs.
 * RenderEndTag closes them in reverse, so both methods must agree on which optional divs exist.
 * When the browser helper reports IE6 or lower outside design mode, a hidden iframe is rendered
 * next to the popup div and the legacy CSS classes replace the normal ones where set. In that case
 * pre-render also registers script that reveals the iframe and sizes it under the popup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Text;

namespace EnhancedWebControlsCSharp
{
	/// <summary>
	/// Inner markup is kept as child controls rather than parsed as properties, and it renders
	/// between RenderBeginTag and RenderEndTag.
	/// </summary>
	[ParseChildren(false),
		PersistChildren(true)
		]
	public class PopUpPanel : CompositeControl
	{
	   #region "Declarations"

		string _LegacyHeaderBackgroundCssClass;
		string _LegacyContentBackgroundCssClass;
		string _LegacyFooterBackgroundCssClass;
		string _HeaderBackgroundCssClass;
		string _ContentBackgroundCssClass;
		string _FooterBackgroundCssClass;
		string _LegacyIFrameSrc;
		Unit _HorizontalRelativePosition;
		Unit _VerticalRelativePosition;
		/// <summary>
		/// Defaults to 0 and is always written as the popup div's z-index.
		/// </summary>
		int _PopupZIndex;

		#endregion	"Declarations"

		#region "Public Properties"

		[Category("Appearance"),
		Localizable(true)]
		public string LegacyHeaderBackgroundCssClass
		{
	  	get { return _LegacyHeaderBackgroundCssClass; }
			set { _LegacyHeaderBackgroundCssClass = value; }
		}

		[Category("Appearance"),
		Localizable(true)]
		public string LegacyContentBackgroundCssClass
	  {
			  get { return _LegacyContentBackgroundCssClass; }
			  set { _LegacyContentBackgroundCssClass = value; }
			}

		[Category("Appearance"),
		Localizable(true)]
		public string LegacyFooterBackgroundCssClass
		{
			  get { return _LegacyFooterBackgroundCssClass; }
			  set { _LegacyFooterBackgroundCssClass = value; }
			}

		[Category("Appearance"),
		Localizable(true)]
		public string HeaderBackgroundCssClass
		{
			  get { return _HeaderBackgroundCssClass; }
			  set { _HeaderBackgroundCssClass = value; }
			}

		[Category("Appearance"),
		Localizable(true)]
		public string ContentBackgroundCssClass
		{
			  get { return _ContentBackgroundCssClass; }
			  set { _ContentBackgroundCssClass = value; }
			}

		[Category("Appearance"),
		Localizable(true)]
		public string FooterBackgroundCssClass
		{
			  get { return _FooterBackgroundCssClass; }
			  set { _FooterBackgroundCssClass = value; }
			}

		public string LegacyIFrameSrc
	  {
		  get { return _LegacyIFrameSrc; }
		  set { _LegacyIFrameSrc = value; }
		}

		[Category("Appearance"),
		Localizable(true)]
		public Unit HorizontalRelativePosition
		{
	 		get { return _HorizontalRelativePosition; }
			set { _HorizontalRelativePosition = value; }
		}

		[Category("Appearance"),
		Localizable(true)]
		public Unit VerticalRelativePosition
		{
	  	get { return _VerticalRelativePosition; }
			set { _VerticalRelativePosition = value; }
		}

		
		public int PopupZIndex
	  {
		  get { return _PopupZIndex; }
		  set { _PopupZIndex = value; }
		}
		#endregion "Public Properites"


		protected override void OnPreRender(EventArgs e)
		{
			EnsureChildControls();

			base.OnPreRender(e);
			ApplyClientScriptsToPage();
		}

		#region "Public Methods"

		public override void RenderBeginTag(HtmlTextWriter writer)
	  {
			writer.AddAttribute("id", ClientID);
			writer.AddStyleAttribute("float", "left");
			writer.AddStyleAttribute("clear", "none");
			writer.AddStyleAttribute("width", "100%");
			// The zero height and font size keep the wrapper from taking vertical space, while its
			// absolute child holds the popup outside the normal flow.
			writer.AddStyleAttribute("height", "0px");
			writer.AddStyleAttribute("font-size", "0px");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
	    
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			writer.AddStyleAttribute("float", "left");
			writer.AddStyleAttribute("clear", "none");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
	    
			// The iframe goes in the absolute div before the popup div, so the script can copy the
			// popup div's offsets within the same container.
			RenderIframeForLegacy(writer);


			writer.AddAttribute("id", ClientID + "_popupdiv");
			writer.AddStyleAttribute("position", "relative");
			writer.AddStyleAttribute("float", "left");
			writer.AddStyleAttribute("clear", "none");
			// An empty Unit, which is the default, emits no left or top, so the popup stays where
			// the flow places it.
			if (!HorizontalRelativePosition.IsEmpty)
				writer.AddStyleAttribute("left", HorizontalRelativePosition.ToString());
			if (!VerticalRelativePosition.IsEmpty)
				writer.AddStyleAttribute("top", VerticalRelativePosition.ToString());
			writer.AddStyleAttribute("z-index", PopupZIndex.ToString());

			writer.RenderBeginTag(HtmlTextWriterTag.Div);

	 		if (string.IsNullOrEmpty(GetHeaderClass()) == false)
			{
	  		// The header and footer divs are left empty, so only their class gives them any
	  		// appearance.
	  		writer.AddAttribute("class", GetHeaderClass());
		  	writer.RenderBeginTag(HtmlTextWriterTag.Div);
				writer.RenderEndTag();
			}
			if (string.IsNullOrEmpty(GetContentClass()) == false)
			{
	  		writer.AddAttribute("class", GetContentClass());
		  	writer.RenderBeginTag(HtmlTextWriterTag.Div);
			}
		}
	 
		public override void RenderEndTag(HtmlTextWriter writer) 
		{
			// The class is recomputed rather than remembered, so it must not change between the
			// two render calls or the tags will not balance.
			if (string.IsNullOrEmpty(GetContentClass()) == false)
				writer.RenderEndTag();

			if (string.IsNullOrEmpty(GetFooterClass()) == false)
			{
		  	writer.AddAttribute("class", GetFooterClass());
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				writer.RenderEndTag();
			}

		  // These close, in order, the popup div, the absolute div and the outer div.
		  writer.RenderEndTag();
		  writer.RenderEndTag();
		  writer.RenderEndTag();
		}

		#endregion "Public Methods"

		#region "Private Methods"

		private void RenderIframeForLegacy(HtmlTextWriter output)
		{
			//if legacy browser && !designmode
			if (!DesignMode && EnhancedWebControlsCSharp.WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser))
			{
	 			output.AddAttribute("id", ClientID + "_iframe");
  			output.AddAttribute(HtmlTextWriterAttribute.Src, LegacyIFrameSrc);
				output.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
				output.AddStyleAttribute("visibility", "hidden");
				// The iframe starts hidden; movePopUpIframe makes it visible once the startup
				// script runs.
				output.AddStyleAttribute("filter", "mask()");
				output.RenderBeginTag(HtmlTextWriterTag.Iframe);
				output.RenderEndTag();
			}
		}


 		private void ApplyClientScriptsToPage()
		{
			//if legacy browser && !designmode
			if (!DesignMode && EnhancedWebControlsCSharp.WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser))
			{
				//Attach to page

				string startupScriptID = "MoveIframeScript";
				string scriptBlockID = ClientID + "_InstanceStartupScript";

			  // The function block uses one fixed key, so it is emitted once per page however many
			  // panels exist; each panel's call is keyed by its ClientID, so every instance gets
			  // its own call.
			  if (Page.ClientScript.IsClientScriptBlockRegistered(startupScriptID) == false)
				{
				  StringBuilder script = new StringBuilder();
					script.AppendLine("function movePopUpIframe(divID, frameID){"); 
				  script.AppendLine("var elem = document.getElementById(divID);");
				  script.AppendLine("var frame = document.getElementById(frameID);");
					script.AppendLine("frame.style.visibility='visible';");
					script.AppendLine("frame.style.left = elem.offsetLeft + 'px';");
					script.AppendLine("frame.style.top = elem.offsetTop + 'px';");
					script.AppendLine("frame.style.height = elem.offsetHeight + 'px';"); 
					script.AppendLine("frame.style.width = elem.offsetWidth + 'px';");
					// This places the frame just beneath the popup: with PopupZIndex 100, the
					// popup div's inline z-index is 100 and the frame gets 91, because JavaScript
					// turns the string z-index into a number for the subtraction.
					script.AppendLine("frame.style.zIndex = elem.style.zIndex - 9;"); 
					script.AppendLine("}");
					ScriptManager.RegisterClientScriptBlock(Page, GetType(), startupScriptID, script.ToString(), true);
				}
				if (Page.ClientScript.IsStartupScriptRegistered(scriptBlockID) == false)
					ScriptManager.RegisterStartupScript(Page, GetType(), scriptBlockID, "movePopUpIframe('" + ClientID + "_popupdiv','" + ClientID + "_iframe');", true);
			}
		}


		/// <summary>
		/// A legacy class wins only for a legacy browser and only when it is set. For example, with
		/// HeaderBackgroundCssClass "hdr" and no legacy header class, IE6 still gets "hdr"; the
		/// footer and content classes follow the same rule.
		/// </summary>
		private string GetHeaderClass()
		{
	   	if (!DesignMode && EnhancedWebControlsCSharp.WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser) && !string.IsNullOrEmpty(LegacyHeaderBackgroundCssClass))
				return LegacyHeaderBackgroundCssClass;
			else
				return HeaderBackgroundCssClass;
		}

		private string GetFooterClass()
		{
	   	if (!DesignMode && EnhancedWebControlsCSharp.WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser) && !string.IsNullOrEmpty(LegacyFooterBackgroundCssClass))
				return LegacyFooterBackgroundCssClass;
			else
				return FooterBackgroundCssClass;
		}

		private string GetContentClass()
		{
			if (!DesignMode && EnhancedWebControlsCSharp.WebControlUtilities.IsBrowserIE6orLower(Page.Request.Browser) && !string.IsNullOrEmpty(LegacyContentBackgroundCssClass))
				return LegacyContentBackgroundCssClass;
			else
				return ContentBackgroundCssClass;
		}

		#endregion "Private Methods"

	}
}
