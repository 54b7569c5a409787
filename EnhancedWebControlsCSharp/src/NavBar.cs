/*
 * Renders a horizontal navigation bar from a flat list of NavBarMenuItem records kept in
 * ViewState. Parent items form the top row, and non-parent items are grouped under the parent
 * whose MenuID equals their ParentID. CreateChildControls builds one HyperLink or LinkButton per
 * clickable item, keyed by MenuTextID. Render then walks the parents: childless parents are drawn
 * as those prebuilt controls, while parents with children become a button div with a hidden
 * dropdown of child controls, shown by inline mouse scripts. The parent matching the current page
 * is found once per render and drives the selected classes, and a LinkButton click is parsed back
 * into a NavBarClickArgs and raised through NavBarClicked.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using System.Web.UI.HtmlControls;
using System.IO;

namespace EnhancedWebControlsCSharp
{
	[ToolboxData("<{0}:NavBar runat=server></{0}:NavBar>")]
	public class NavBar : System.Web.UI.WebControls.CompositeControl
	{
		public enum NavBarMenuPosition
		{
			BelowMenuItem = 1,
			RightOfMenuItem = 2
		}

		/// <summary>
		/// Backing delegate for the explicit NavBarClicked accessors; null while nobody is
		/// subscribed.
		/// </summary>
		NavBarClickedEventHandler m_navBarClicked = null;

		/// <summary>
		/// Set in Render before the items are drawn, and read by RenderParentWebControl and
		/// RenderMenuDropDownBegin; -1 means no item is selected.
		/// </summary>
		private int _selectedParentId;

		public event NavBarClickedEventHandler NavBarClicked
		{
			add
			{
				this.m_navBarClicked += value;
			}
			remove
			{
				this.m_navBarClicked -= value;
			}
		}

		/// <summary>
		/// Receives only LinkButton commands, since HyperLinks navigate without posting back.
		/// </summary>
		private void NavBarLinks_OnCommand(Object sender, CommandEventArgs e)
		{
			if (e.CommandName == "Navigate")
			{
				NavBarClickArgs clickArgs = new NavBarClickArgs();
				// The argument is "url,parentId,menuId", and the URL may itself contain commas, so
				// only the last two pieces are taken as IDs and the rest are rejoined. For
				// example, "list.aspx?a=1,2,3,7" splits into four pieces, giving NavigateUrl
				// "list.aspx?a=1,2", parent 3 and menu 7. Non-numeric IDs make Convert.ToInt32
				// throw.
				string[] cmdArgs = e.CommandArgument.ToString().Split(',');
				clickArgs.NavigateUrl = string.Join(",", cmdArgs, 0, cmdArgs.Length - 2);
				clickArgs.ClickedItemParentID = Convert.ToInt32(cmdArgs[cmdArgs.Length - 2]);
				clickArgs.ClickedItemMenuID = Convert.ToInt32(cmdArgs[cmdArgs.Length - 1]);
				OnNavBarClicked(clickArgs);
			}
		}

		protected virtual void OnNavBarClicked(NavBarClickArgs clickArgs)
		{
			// The null check avoids invoking the delegate when no handlers are attached.
			if (m_navBarClicked != null)
				m_navBarClicked(clickArgs);
		}

		/// <summary>
		/// Stored whole in ViewState, so the list is available again on postback without being
		/// reassigned; in design mode a fixed sample list is returned instead. Setting it to null
		/// would make the Count() calls in this class throw ArgumentNullException.
		/// </summary>
		public IEnumerable<NavBarMenuItem> DataSource
		{
			get 
			{
				if (this.DesignMode)
                    return GetDesignTimeDataSource();
                else
                    return (IEnumerable<NavBarMenuItem>)ViewState["NavBarMenuItems"];
			}
			set 
			{ 
				ViewState["NavBarMenuItems"] = value;
			}
		}

		/// <summary>
		/// This and the properties below live in plain fields rather than ViewState, so they hold
		/// only what markup or code sets on the current request. LegacyFrameSRC becomes the src of
		/// the IE6 iframe.
		/// </summary>
		private string legacyFrameSrc;
		public string LegacyFrameSRC
		{
			get { return legacyFrameSrc; }
			set { legacyFrameSrc = value; }
		}

		private bool renderAsLinks;
		public bool RenderAsLinks
		{
			get { return renderAsLinks; }
			set { renderAsLinks = value; }
		}

		/// <summary>
		/// Defaults to 0, which is neither enum member; RenderMenuDropDownBegin treats anything
		/// other than RightOfMenuItem as placing the menu below.
		/// </summary>
		private NavBarMenuPosition dropDownMenuPosition;
		public NavBarMenuPosition DropDownMenuPosition
		{
			get { return dropDownMenuPosition; }
			set { dropDownMenuPosition = value; }
		}

		/// <summary>
		/// An unset Unit is empty, and empty offsets write no left or top style.
		/// </summary>
		private Unit dropDownMenuXOffset;
		public Unit DropDownMenuXOffset
		{
			get { return dropDownMenuXOffset; }
			set { dropDownMenuXOffset = value; }
		}

		private Unit dropDownMenuYOffset;
		public Unit DropDownMenuYOffset
		{
			get { return dropDownMenuYOffset; }
			set { dropDownMenuYOffset = value; }
		}

		private string navButtonCssClass;
		public string NavButtonCssClass
		{
			get { return navButtonCssClass; }
			set { navButtonCssClass = value; }
		}

		private string navButtonSelectedCssClass;
		public string NavButtonSelectedCssClass
		{
			get { return navButtonSelectedCssClass; }
			set { navButtonSelectedCssClass = value; }
		}

		private string navButtonHoverCssClass;
		public string NavButtonHoverCssClass
		{
			get { return navButtonHoverCssClass; }
			set { navButtonHoverCssClass = value; }
		}

		private string navButtonPressCssClass;
		public string NavButtonPressCssClass
		{
			get { return navButtonPressCssClass; }
			set { navButtonPressCssClass = value; }
		}

		private string parentButtonCssClass;
		public string ParentButtonCssClass
		{
			get { return parentButtonCssClass; }
			set { parentButtonCssClass = value; }
		}

		private string parentButtonSelectedCssClass;
		public string ParentButtonSelectedCssClass
		{
			get { return parentButtonSelectedCssClass; }
			set { parentButtonSelectedCssClass = value; }
		}

		private string parentButtonHoverCssClass;
		public string ParentButtonHoverCssClass
		{
			get { return parentButtonHoverCssClass; }
			set { parentButtonHoverCssClass = value; }
		}

		private string childMenuCssClass;
		public string ChildMenuCssClass
		{
			get { return childMenuCssClass; }
			set { childMenuCssClass = value; }
		}

		private string childMenuItemCssClass;
		public string ChildMenuItemCssClass
		{
			get { return childMenuItemCssClass; }
			set { childMenuItemCssClass = value; }
		}

		public NavBar()
		{
			// Starts from an empty list so DataSource is not null before a page assigns one; every
			// CSS class is then given a default name.
			DataSource = new List<NavBarMenuItem>();

			// Default
			this.CssClass = "EWC_Default_NavBarCssClass";
			this.ChildMenuItemCssClass = "EWC_Default_ChildMenuItemCssClass";
			this.ChildMenuCssClass = "EWC_Default_ChildMenuCssClass";
			this.ParentButtonHoverCssClass = "EWC_Default_ParentButtonHoverCssClass";
			this.ParentButtonSelectedCssClass = "EWC_Default_ParentButtonSelectedCssClass";
			this.ParentButtonCssClass = "EWC_Default_ParentButtonCssClass";
			this.NavButtonPressCssClass = "EWC_Default_NavButtonPressCssClass";
			this.NavButtonHoverCssClass = "EWC_Default_NavButtonHoverCssClass";
			this.NavButtonSelectedCssClass = "EWC_Default_NavButtonSelectedCssClass";
			this.NavButtonCssClass = "EWC_Default_NavButtonCssClass";
		}

		protected override void  OnInit(EventArgs e)
		{
			base.OnInit(e);

			// Adds the style sheet link at run time only, once per page, keyed by the link's ID;
			// Page.Header must exist, so the page needs a server-side head.
			if (!this.DesignMode && Page.Header.FindControl("NavBarDefaultStyleSheet") == null)
			{
				string cssInclude = "<link href=\"" + this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "EnhancedWebControlsCSharp.Resources.NavBarDefaultStyleSheet.css") + "\" type=\"text/css\" rel=\"stylesheet\" />";
				LiteralControl cssLink = new LiteralControl(cssInclude);
				cssLink.ID = "NavBarDefaultStyleSheet";
				Page.Header.Controls.Add(cssLink);
			}
		}

		protected override void CreateChildControls()
		{
			// Clearing first prevents duplicate controls and IDs when RecreateChildControls runs
			// this again.
			Controls.Clear();

			// Create anchor linkbuttons for child menu items and for top level menu items that have no children
			if (this.DataSource.Count() > 0)
			{
				foreach (NavBarMenuItem menuItem in DataSource)
				{
					// Only clickable items get a control: every non-parent item and each parent
					// with no children. Parents with children are drawn as plain divs in
					// RenderMenuDropDownBegin. Hidden items still get controls, because HideInMenu
					// is checked only while rendering.
					if (!menuItem.IsParent)
						AddNavbarLinkAsControl(menuItem);
					else if (GetChildrenItems(menuItem.MenuID).Count() == 0)
						AddNavbarLinkAsControl(menuItem);
				}
			}
		}

		// OnPreRender
		protected override void OnPreRender(EventArgs e)
		{
			// Makes sure the link controls exist before rendering; the IE6 script is registered
			// after base PreRender.
			EnsureChildControls();
			base.OnPreRender(e);

			ApplyClientScriptsToPage();
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Output order is design-time CSS, then the IE6 iframe, then the outer div with one
			// entry per visible parent; the iframe sits outside the outer div.
			EnsureChildControls();

			RenderDesignTimeStyles(writer);

			// Create iframe for menu dropdowns in ie6
			RenderIframeForIE6(writer);

			// Open Control Div
			RenderOuterControlBegin(writer);

			// Render out top level menu items
			if (this.DataSource.Count() > 0)
			{
				var menuItems = GetParentItems();

				// Computed once before the loop, so every parent compares against the same
				// selected ID.
				_selectedParentId = GetSelectedParentId();
				foreach (NavBarMenuItem navItem in menuItems)
				{
					// A hidden parent hides its whole dropdown, because its children are reached
					// only through it.
					if (!navItem.HideInMenu)
					{
						var childItems = GetChildrenItems(navItem.MenuID);

						// No child items, so just render the textbox
						if (childItems.Count() == 0)
							RenderParentWebControl(navItem, writer);
						else
						{
							// Render parent menu item plus its child items
							RenderMenuDropDownBegin(navItem, writer);

							// Render child menu items
							foreach (NavBarMenuItem navChildItem in childItems)
							{
								if (!navChildItem.HideInMenu)
									RenderChildMenuWebControl(navChildItem, writer);
							}

							// Must follow every RenderMenuDropDownBegin, since that method leaves
							// five divs open.
							RenderMenuDropDownEnd(writer);
						}
					}
				}
			}

			// Close Control Div
			RenderOuterControlEnd(writer);
		}

		private void RenderDesignTimeStyles(HtmlTextWriter writer)
		{
			// Special case for design time, as the stylesheet registeration on OnInit never gets called for designtime
			if (DesignMode)
			{
				// The Type overload prefixes the namespace of GetType(), so for NavBar itself this
				// resolves to the same resource that OnInit links.
				using (StreamReader reader = new StreamReader(GetType().Assembly.GetManifestResourceStream(GetType(), "Resources.NavBarDefaultStyleSheet.css")))
				{
					string styleLink = "<style type=\"text/css\">" + reader.ReadToEnd() + "</style>";
					reader.Close();
					LiteralControl cssLink = new LiteralControl(styleLink);
					cssLink.RenderControl(writer);
				}
			}
		}

		private void RenderIframeForIE6(HtmlTextWriter writer)
		{
			// Create IFrame for ie6
			if (DataSource.Count() > 0)
			{
				if (!DesignMode)
				{
					if (WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser) == true)
					{
						// moveIframe and the mouse-out script look up this "_iframe" id. The frame
						// starts hidden, absolutely positioned and zero-sized until moveIframe
						// resizes it under an open dropdown.
						writer.AddAttribute("id", this.ClientID + "_iframe");
						writer.AddAttribute("src", LegacyFrameSRC);
						writer.AddStyleAttribute("position", "absolute");
						writer.AddStyleAttribute("width", "0px");
						writer.AddStyleAttribute("height", "0px");
						writer.AddStyleAttribute("visibility", "hidden");
						writer.AddStyleAttribute("filter", "mask()"); // mask just below
						writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
						writer.RenderEndTag();
					}
				}
			}
		}

		/// <summary>
		/// Creates anchor linkbuttons or hyperlinks (if render as links is true or open in new window for the menu item item)
		/// </summary>
		/// <param name="m"></param>
		private void AddNavbarLinkAsControl(NavBarMenuItem m)
		{
			// HyperLinks are used for new-window items or when RenderAsLinks is set; they navigate
			// directly, so clicks on them never reach NavBarClicked. The ID is MenuTextID, which
			// must be unique within the bar because rendering finds controls by it.
			if (m.OpenInNewWindow || this.RenderAsLinks)
			{
				var child = new HyperLink
				{
					ID = m.MenuTextID,
					ToolTip = m.MenuDescription,
					Text = m.MenuText,
					NavigateUrl = m.NavigateUrl
				};

				if (m.OpenInNewWindow)
					child.Target = "_blank";

				Controls.Add(child);
			}
			else
			{
				// The LinkButton posts back with CommandName "Navigate" and the packed argument;
				// the Command handler is attached afresh each time the controls are created.
				var navBarLink = new LinkButton
				{
					ID = m.MenuTextID,
					ToolTip = m.MenuDescription,
					Text = m.MenuText,
					CommandName = "Navigate",
					CommandArgument = BuildMenuLinkCommandArgument(m)
				};
				navBarLink.Command += new CommandEventHandler(NavBarLinks_OnCommand);
				Controls.Add(navBarLink);
			}
		}

		private void ApplyClientScriptsToPage()
		{
			// Registers only when there are items, at run time and for IE6 or lower. The key check
			// keeps several NavBars on one page from registering the function twice.
			if (DataSource.Count() > 0)
			{
				if (!DesignMode)
				{
					//	Register NavBar Scripts
					if (WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser) == true)
					{
						string script = "MoveNavbarIframeScript";
						if (!Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), script))
						{
							StringBuilder sb = new StringBuilder();
							sb.AppendLine("function moveIframe(divID,frameID){");
							sb.AppendLine("var elem = document.getElementById(divID);");
							sb.AppendLine("var frame = document.getElementById(frameID);");

							sb.AppendLine("frame.style.visibility='visible';");
							sb.AppendLine("frame.style.left = elem.offsetLeft + 'px';");
							sb.AppendLine("frame.style.top = elem.offsetTop + 'px';");
							sb.AppendLine("frame.style.height = elem.offsetHeight + 'px';");
							sb.AppendLine("frame.style.width = elem.offsetWidth + 'px';");
							// elem is a dropdown whose style.zIndex is the string "100", and
							// JavaScript subtraction turns it into 99, placing the iframe just
							// beneath the dropdown.
							sb.AppendLine("frame.style.zIndex = elem.style.zIndex - 1;");

							sb.AppendLine("}");

							ScriptManager.RegisterClientScriptBlock(this.Page, this.GetType(), script, sb.ToString(), true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Command argument is in the format m.NavigateUrl,m.ParentID,menuItem.MenuID
		/// NavigateUrl,ClickedItemParentID,ClickedItemMenuID
		///	Menu items with children store current parent id in the ClickedItemMenuID as well as its own on the ClickedItemParentID
		///	Children store their own on ClickedItemMenuID and their parent on ClickedItemParentID
		///	Menu items with no children store their own ID in BOTH fields.
		///	The reason for this is to allow us to show parent and child menu items selected appropiately.  If a parent clicks
		///	on a child menu item, we want to remove the selected button form the parent and add it ot the child etc...
		/// </summary>
		/// <param name="m"></param>
		/// <returns></returns>
		private string BuildMenuLinkCommandArgument(NavBarMenuItem m)
		{
			// A non-parent item with MenuID 4, ParentID 3 and NavigateUrl "#" gives "#,3,4"; a
			// parent with MenuID 3 gives "#,3,3".
			if (m.IsParent)
				return m.NavigateUrl + "," + m.MenuID + "," + m.MenuID;
			else
				return m.NavigateUrl + "," + m.ParentID + "," + m.MenuID;
		}

		#region Overrides

		protected override void RecreateChildControls()
		{
			// Resetting the flag makes EnsureChildControls run CreateChildControls again,
			// rebuilding from whatever DataSource holds at that moment.
			ChildControlsCreated = false;
			EnsureChildControls();
		}

		#endregion

		#region Rendering Functions

		protected virtual void RenderOuterControlBegin(HtmlTextWriter writer)
		{
			// The outer div carries the ClientID and CssClass, and every inline Style entry set on
			// the control is copied onto it.
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
			writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
			foreach (String styleKey in this.Style.Keys)
			{
				writer.AddStyleAttribute(styleKey, this.Style[styleKey]);
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
		}

		protected virtual void RenderOuterControlEnd(HtmlTextWriter writer)
		{
			writer.RenderEndTag();
		}

		/// <summary>
		/// Controls rendering of Child Menu items
		/// </summary>
		/// <param name="m"></param>
		/// <param name="writer"></param>
		protected virtual void RenderChildMenuWebControl(NavBarMenuItem m, HtmlTextWriter writer)
		{
			// There is no null check here: this relies on CreateChildControls having made a
			// control with this MenuTextID for each non-parent item. Children always get
			// ChildMenuItemCssClass, whatever the selection.
			WebControl childControl = (WebControl)FindControl(m.MenuTextID);

			childControl.CssClass = ChildMenuItemCssClass;
			childControl.RenderControl(writer);
		}

		/// <summary>
		/// Controls rendering of Parent Menu items
		/// </summary>
		/// <param name="m"></param>
		/// <param name="writer"></param>
		protected virtual void RenderParentWebControl(NavBarMenuItem m, HtmlTextWriter writer)
		{
			WebControl parentControl = (WebControl)FindControl(m.MenuTextID);

			// Unlike the child case, a missing control is simply not rendered.
			if (parentControl != null)
			{
				// Determine the css class for the control
				if (m.MenuID == _selectedParentId)
					parentControl.CssClass = this.NavButtonSelectedCssClass;
				else
				{
					// The selected button gets NavButtonSelectedCssClass and no mouse handlers,
					// while others get the plain class plus inline handlers. onmouseout is added
					// only when both the hover and press classes exist, and it restores
					// NavButtonCssClass, since CssClass was just set to it.
					parentControl.CssClass = this.NavButtonCssClass;

					// Special additional styles
					if (!String.IsNullOrEmpty(this.NavButtonPressCssClass))
						parentControl.Attributes.Add("onmousedown", "this.className='" + this.NavButtonPressCssClass + "';");

					if (!String.IsNullOrEmpty(this.NavButtonHoverCssClass))
						parentControl.Attributes.Add("onmouseover", "this.className='" + this.NavButtonHoverCssClass + "';");

					if (!String.IsNullOrEmpty(this.NavButtonHoverCssClass) && !String.IsNullOrEmpty(this.NavButtonPressCssClass))
						parentControl.Attributes.Add("onmouseout", "this.className='" + parentControl.CssClass + "';");
				}

				parentControl.RenderControl(writer);
			}
		}

		/// <summary>
		/// Generates mouseover for menu item and its dropdown
		/// </summary>
		/// <param name="uniqueID"></param>
		/// <returns></returns>
		private string GetDropDownMouseOverScript(string uniqueID)
		{
			// Show dropdown menu
			StringBuilder script = new StringBuilder();

			// Apply hover class to parent button
			script.Append("document.getElementById('" + uniqueID + "_button').className='" + this.ParentButtonHoverCssClass + "'; ");
			// uniqueID is ClientID + "_" + MenuTextID from RenderMenuDropDownBegin, so the
			// "_button" and "_dropdown" ids match the elements rendered there; this line makes the
			// dropdown visible.
			script.Append("document.getElementById('" + uniqueID + "_dropdown').style.visibility='visible'; ");

			// Move iframe matching width and height into place if ie6
			if (!this.DesignMode && WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser) == true)
			{
				// On IE6 or lower it also calls moveIframe, which ApplyClientScriptsToPage
				// registers under the same browser check.
				script.Append("moveIframe('" + uniqueID + "_dropdown','" + this.ClientID + "_iframe');");
			}

			return script.ToString();
		}

		/// <summary>
		/// Generate mouseout for menu item and its dropdown
		/// </summary>
		/// <param name="uniqueID"></param>
		/// <param name="buttonCssClass"></param>
		/// <returns></returns>
		private string GetDropDownMouseOutScript(string uniqueID, string buttonCssClass)
		{
			// Turn it off
			StringBuilder script = new StringBuilder();

			// Restores the class passed in by the caller (the selected or the plain parent class),
			// so a selected parent stays highlighted after the pointer leaves.
			script.Append("document.getElementById('" + uniqueID + "_button').className='" + buttonCssClass + "'; ");
			script.Append("document.getElementById('" + uniqueID + "_dropdown').style.visibility='hidden'; ");
			// On IE6 or lower the shared iframe is hidden again as well.
			if (!this.DesignMode && WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser) == true)
				script.Append("document.getElementById('" + this.ClientID + "_iframe').style.visibility='hidden'; ");

			return script.ToString();
		}

		/// <summary>
		/// Rendering of Parent Menu items and their children dropdown items
		/// </summary>
		/// <param name="m"></param>
		/// <param name="writer"></param>
		protected virtual void RenderMenuDropDownBegin(NavBarMenuItem m, HtmlTextWriter writer)
		{
			// Top level div
			string buttonCssClass;
			// A parent whose MenuID equals _selectedParentId (the parent itself, or one of its
			// children, matched the current URL) uses the selected class for both the rendered
			// button and the mouse-out restore.
			if (m.MenuID == _selectedParentId)
				buttonCssClass = this.ParentButtonSelectedCssClass;
			else
				buttonCssClass = this.ParentButtonCssClass;

			#region Render Top-Level Button
			// Container
			writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_" + m.MenuTextID);
			writer.AddStyleAttribute("float", "left");
			writer.AddStyleAttribute("clear", "none");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Onmouseover, GetDropDownMouseOverScript(this.ClientID + "_" + m.MenuTextID));
			// A click runs the same show script as hovering, so the dropdown can also be opened by
			// clicking.
			writer.AddAttribute(HtmlTextWriterAttribute.Onclick, GetDropDownMouseOverScript(this.ClientID + "_" + m.MenuTextID));
			writer.AddAttribute(HtmlTextWriterAttribute.Onmouseout, GetDropDownMouseOutScript(this.ClientID + "_" + m.MenuTextID, buttonCssClass));

			// This container stays open; it and the four divs opened below are all closed by
			// RenderMenuDropDownEnd.
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			{
				// Top level menu
				writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_" + m.MenuTextID + "_button");
				writer.AddAttribute(HtmlTextWriterAttribute.Class, buttonCssClass);
				writer.AddAttribute(HtmlTextWriterAttribute.Title, m.MenuDescription);
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				{
					// The text goes straight to the underlying writer rather than through the
					// HtmlTextWriter.
					writer.InnerWriter.Write(m.MenuText);
				}
				writer.RenderEndTag();
				#endregion

				#region Render Dropdown Menu
				writer.AddStyleAttribute("float", "left");
				// RightOfMenuItem keeps the dropdown wrapper on the same line as the button; any
				// other value clears it so it drops below.
				if (DropDownMenuPosition == NavBarMenuPosition.RightOfMenuItem)
					writer.AddStyleAttribute("clear", "none");
				else
					writer.AddStyleAttribute("clear", "both");

				// Fix for IE font bugs when resizing navigation dropdown (reload)
				writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "0");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				{
					// Position, z-index on child items
					writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID + "_" + m.MenuTextID + "_dropdown");
					// Starts hidden and absolutely positioned at z-index 100; the mouse scripts
					// toggle its visibility through this id.
					writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
					writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
					writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "100");
					writer.RenderBeginTag(HtmlTextWriterTag.Div);
					{
						// Top container (for hover IE bug)
						writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
						// Relative positioning lets the optional X and Y offsets below shift the
						// menu from its natural position.
						writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");

						// Menu x,y offsets
						if (!this.DropDownMenuXOffset.IsEmpty)
							writer.AddStyleAttribute(HtmlTextWriterStyle.Left, this.DropDownMenuXOffset.ToString());
						if (!this.DropDownMenuYOffset.IsEmpty)
							writer.AddStyleAttribute(HtmlTextWriterStyle.Top, this.DropDownMenuYOffset.ToString());

						writer.RenderBeginTag(HtmlTextWriterTag.Div);
						{
							writer.AddAttribute(HtmlTextWriterAttribute.Class, this.ChildMenuCssClass);
							// Left open for the child controls; this div, the three around it and
							// the outer container are the five tags that RenderMenuDropDownEnd
							// closes.
							writer.RenderBeginTag(HtmlTextWriterTag.Div);
						}
					}
				}
				#endregion
			}
		}

		/// <summary>
		/// Rendering of Parent Menu item child items
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void RenderMenuDropDownEnd(HtmlTextWriter writer)
		{
			// Closes, innermost first, the child-menu div, the relative container, the dropdown,
			// its wrapper and the outer container; this count must stay in step with
			// RenderMenuDropDownBegin.
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		#endregion

		#region Utility Functions

		private IEnumerable<NavBarMenuItem> GetParentItems()
		{
			// Deferred LINQ query, re-run over DataSource each time it is enumerated.
			return DataSource.Where(x => x.IsParent);
		}

		private IEnumerable<NavBarMenuItem> GetChildrenItems(int parentID)
		{
			// Only non-parent items count as children, so a parent item whose ParentID matches is
			// never nested.
			return DataSource.Where(x => !x.IsParent && x.ParentID == parentID);
		}

		protected int GetSelectedParentId()
		{
			// Compares the page's app-relative path, such as "~/Orders.aspx", with each
			// NavigateUrl, ignoring case, and takes the first exact match. A child with MenuID 4
			// under ParentID 3 with that URL returns 3, so parent 3 is highlighted.
			NavBarMenuItem navItem = DataSource.FirstOrDefault(m => string.Compare(this.Page.AppRelativeVirtualPath, m.NavigateUrl, true) == 0);

			if (navItem != null && !DesignMode)
			{
				if (navItem.IsParent)
					return navItem.MenuID;
				else
					return navItem.ParentID;
			}

			// No match, or design mode, gives -1, which no rendered parent's MenuID is compared as
			// equal to unless an item actually uses -1.
			return -1;
		}

		protected IEnumerable<NavBarMenuItem> GetDesignTimeDataSource()
		{
            // Five sample items, with items 4 and 5 pointing at ParentID 3.
            return new List<NavBarMenuItem>
                   {
                       new NavBarMenuItem {MenuID = 1, ParentID = 0, MenuText = "MenuItem 1", MenuDescription = "MenuItemDescription", NavigateUrl = "#", HideInMenu = false, OpenInNewWindow = false},
                       new NavBarMenuItem {MenuID = 2, ParentID = 0, MenuText = "MenuItem 2", MenuDescription = "MenuItemDescription", NavigateUrl = "#", HideInMenu = false, OpenInNewWindow = false},
                       new NavBarMenuItem {MenuID = 3, ParentID = 0, MenuText = "MenuItem 3", MenuDescription = "MenuItemDescription", NavigateUrl = "#", HideInMenu = false, OpenInNewWindow = false},
                       new NavBarMenuItem {MenuID = 4, ParentID = 3, MenuText = "MenuItem 3", MenuDescription = "MenuItemDescription", NavigateUrl = "#", HideInMenu = false, OpenInNewWindow = false},
                       new NavBarMenuItem {MenuID = 5, ParentID = 3, MenuText = "MenuItem 3", MenuDescription = "MenuItemDescription", NavigateUrl = "#", HideInMenu = false, OpenInNewWindow = false}
                   };
		}

		#endregion
	}
}
