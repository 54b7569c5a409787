using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace EnhancedWebControls
{
    ///<summary>
    /// A server control that will create a navable Menu bar, supported tags are data-binding and OnNavBarClicked events.
    ///</summary>
    [ParseChildren(true, "DataSource")]
    [ToolboxData("<{0}:NavBar runat=server></{0}:NavBar>")]
    public class NavBar : CompositeControl
    {
        #region Constants

        private const string _VIEW_STATE_NAVBAR_ITEMS = "NavBarMenuItems";
        private const string _CSS_DEFAULT_STYLE_SHEET_ID = "NavBarDefaultStyleSheet";
        private const string _STYLESHEET_DEFAULT_STYLE_SHEET = "EnhancedWebControls.Resources.NavBarDefaultStyleSheet.css";
        private const string _CSS_DROP_DOWN_IFRAME_ID = "iframe";
        private const string _DEFAULT_NAVBAR_TARGET = "_blank";
        private const string _NAVBAR_LINK_BUTTON_COMMAND_NAME = "Navigate";
        private const string _CSS_NAVBAR = "EWC__NavBar";
        private const string _CSS_CHILD_MENU_ITEM = "EWC__ChildMenuItem";
        private const string _CSS_NAVBUTTON_SELECTED = "EWC__NavButtonSelected";
        private const string _CSS_NAVBUTTON = "EWC__NavButton";
        private const string _CSS_NAVBUTTON_PRESS = "EWC__NavButtonPress";
        private const string _CSS_NAVBUTTON_HOVER = "EWC__NavButtonHover";
        private const string _CSS_PARENT_BUTTON_OVER = "EWC__ParentButtonHover";
        private const string _CSS_PARENT_BUTTON_SELECTED = "EWC__ParentButtonSelected";
        private const string _CSS_PARENT_BUTTON = "EWC__ParentButton";
        private const string _CSS_CHILD_MENU = "EWC__ChildMenu";

        #endregion

        #region Private Properties
        /// <summary>
        ///  Delegate for the NavBarClicked Event
        /// </summary>
        private NavBarClickedEventHandler NavBarClickedEvent;
        private int _selectedParentId;

        #endregion

        #region Protected Properties

        /// <summary>
        ///  Delegate for the NavBarClicked Event
        /// </summary>
        public event NavBarClickedEventHandler NavBarClicked
        {
            add { NavBarClickedEvent += value; }
            remove { NavBarClickedEvent -= value; }
        }

        /// <summary>
        /// Handles the command of a menu link button and raises the NavBarClicked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NavBarLinks_OnCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == _NAVBAR_LINK_BUTTON_COMMAND_NAME)
            {
                NavBarClickArgs clickArgs = new NavBarClickArgs();
                string[] args = e.CommandArgument.ToString().Split(new char[] { ',' });
                clickArgs.NavigateUrl = string.Join(",", args, 0, args.Length - 2);
                clickArgs.ClickedItemParentID = Convert.ToInt32(args[args.Length - 2]);
                clickArgs.ClickedItemMenuID = Convert.ToInt32(args[args.Length - 1]);
                OnNavBarClicked(clickArgs);
            }
        }

        /// <summary>
        /// Raises the NavBarClicked event.
        /// </summary>
        /// <param name="clickArgs"></param>
        protected virtual void OnNavBarClicked(NavBarClickArgs clickArgs)
        {
            if (NavBarClickedEvent != null)
                NavBarClickedEvent(clickArgs);
        }

        #endregion

        #region Data Source

        /// <summary>
        /// The list of menu items rendered by the navigation bar.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public List<NavBarMenuItem> DataSource
        {
            get
            {
                if (this.DesignMode)
                    return GetDesignTimeDataSource();
                else
                    return (List<NavBarMenuItem>)ViewState[_VIEW_STATE_NAVBAR_ITEMS];
            }
            set { ViewState[_VIEW_STATE_NAVBAR_ITEMS] = value; }
        }

        #endregion

        #region Properties...

        /// <summary>
        /// One common problem in Internet Explorer 6 and below is that the dropdown menu that's rendered above the select box. 
        /// This property allows the user to specify an relative URL to a file that will be rendered (invisible) behind the Dropdown
        /// menu to fix the z-index overlap problem.
        /// </summary>
        public string LegacyFrameSRC { get; set; }

        /// <summary>
        /// Specify whether or not to render the menu buttons control inside as hyperlink elements.  
        /// Setting this to false causes the menu buttons to be rendered as LinkButton elements.
        /// </summary>
        public bool RenderAsLinks { get; set; }

        /// <summary>
        /// The default position of the drop down menu.  Can be set to either RightOfMenuItem or BelowMenuItem values.
        /// </summary>
        public NavBarMenuPosition DropDownMenuPosition { get; set; }

        /// <summary>
        /// The default X offset position of the menu items inside of the dropdow menu.
        /// </summary>
        public Unit DropDownMenuXOffset { get; set; }

        /// <summary>
        /// The default Y offset position of the menu items inside of the dropdow menu.
        /// </summary>
        public Unit DropDownMenuYOffset { get; set; }

        #endregion

        #region Constructors and Event Handlers

        /// <summary>
        /// Constructor
        /// </summary>
        public NavBar()
        {
            this.DataSource = new List<NavBarMenuItem>();
        }

        /// <summary>
        /// Basic OnInit event which registers any client Javascript or stylesheet.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (!this.DesignMode && this.Page.Header.FindControl(_CSS_DEFAULT_STYLE_SHEET_ID) == null)
            {
                string StyleSheetClientRef = @"<link href=""" + this.Page.ClientScript.GetWebResourceUrl(this.GetType(), _STYLESHEET_DEFAULT_STYLE_SHEET) + @""" type=""text/css"" rel=""stylesheet"" />";
                LiteralControl defaultStyleSheetControl = new LiteralControl(StyleSheetClientRef);
                defaultStyleSheetControl.ID = _CSS_DEFAULT_STYLE_SHEET_ID;

                this.Page.Header.Controls.Add(defaultStyleSheetControl);
            }

            DataBind();
        }

        /// <summary>
        /// Basic OnLoad event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            DataBind();
        }

        /// <summary>
        /// Override to create the proper control DataBind event.
        /// </summary>
        public override void DataBind()
        {
            base.OnDataBinding(EventArgs.Empty);

            Controls.Clear();
            if (HasChildViewState)
                ClearChildViewState();

            this.ChildControlsCreated = true;

            if (!this.IsTrackingViewState) this.TrackViewState();

            if (DataSource.Count() > 0)
            {
                foreach (NavBarMenuItem m in this.DataSource)
                {
                    if (!m.IsParent)
                        AddNavbarLinkAsControl(m);
                    else 
                        if (GetChildrenItems(m.MenuID).Count() == 0) AddNavbarLinkAsControl(m);
                }
            }
        }

        /// <summary>
        /// Event fired on the OnPreRender.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            EnsureChildControls();

            base.OnPreRender(e);
            ApplyClientScriptsToPage();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();

            RenderDesignTimeStyles(writer);
            RenderIframeForIE6(writer);

            RenderOuterControlBegin(writer);
            if (DataSource.Count() > 0)
            {
                IEnumerable<NavBarMenuItem> parents = GetParentItems();
                _selectedParentId = GetSelectedParentId();

                foreach (NavBarMenuItem m in parents)
                {
                    if (!m.HideInMenu)
                    {
                        IEnumerable<NavBarMenuItem> children = GetChildrenItems(m.MenuID);
                        if (children.Count() == 0)
                            RenderParentWebControl(m, writer);
                        else
                        {
                            RenderMenuDropDownBegin(m, writer);

                            Int32 i = 0, j = children.Count() - 1;
                            foreach (NavBarMenuItem child in children)
                            {
                                if (!child.HideInMenu)
                                {
                                    RenderChildMenuWebControl(child, writer);
                                    if (i < j)
                                        writer.WriteLine();
                                }
                                ++i;
                            }

                            RenderMenuDropDownEnd(writer);
                        }
                    }
                }
            }

            RenderOuterControlEnd(writer);
        }

        /// <summary>
        /// Renders the default style sheet inline while the control is shown in the designer.
        /// </summary>
        /// <param name="writer"></param>
        private void RenderDesignTimeStyles(System.Web.UI.HtmlTextWriter writer)
        {
            if (DesignMode)
            {

                using (StreamReader sr = new StreamReader(GetType().Assembly.GetManifestResourceStream(GetType(), "Resources.NavBarDefaultStyleSheet.css")))
                {
                    string StyleSheetClientRef = @"<style type=""text/css"">" + sr.ReadToEnd() + @"</style>";
                    sr.Close();
                    LiteralControl defaultStyleSheetControl = new LiteralControl(StyleSheetClientRef);
                    defaultStyleSheetControl.RenderControl(writer);
                }
            }
        }

        /// <summary>
        /// Renders the global invisible iframe tag element used specifically for IE6 browers.
        /// </summary>
        /// <param name="writer"></param>
        private void RenderIframeForIE6(System.Web.UI.HtmlTextWriter writer)
        {
            if (DataSource.Count() > 0)
            {
                if (!DesignMode)
                {
                    if (WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser))
                    {
                        writer.AddAttribute("id", ClientID + "_" + _CSS_DROP_DOWN_IFRAME_ID);
                        writer.AddAttribute("src", this.LegacyFrameSRC);
                        writer.AddStyleAttribute("position", "absolute");
                        writer.AddStyleAttribute("width", "0px");
                        writer.AddStyleAttribute("height", "0px");
                        writer.AddStyleAttribute("visibility", "hidden");
                        writer.AddStyleAttribute("filter", "mask()");
                        writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
                        writer.RenderEndTag();
                    }
                }
            }
        }

        /// <summary>
        /// Generates a standalone link button or hyperlink button.
        /// </summary>
        /// <param name="m">The NavBarMenuItem object from the data source</param>
        private void AddNavbarLinkAsControl(NavBarMenuItem m)
        {
            if (m.OpenInNewWindow || this.RenderAsLinks)
            {
                HyperLink h = new HyperLink() { ID = m.MenuTextID, ToolTip = m.MenuDescription, Text = m.MenuText, NavigateUrl = m.NavigateUrl };

                if (m.OpenInNewWindow)
                    h.Target = _DEFAULT_NAVBAR_TARGET;

                Controls.Add(h);
            }
            else
            {
                LinkButton l = new LinkButton() { ID = m.MenuTextID, ToolTip = m.MenuDescription, Text = m.MenuText, CommandName = _NAVBAR_LINK_BUTTON_COMMAND_NAME, CommandArgument = BuildMenuLinkCommandArgument(m) };
                l.Command += new CommandEventHandler(NavBarLinks_OnCommand);
                Controls.Add(l);
            }
        }

        ///<summary>
        /// Registers client side Javascript
        /// </summary>
        private void ApplyClientScriptsToPage()
        {
            if (this.DataSource.Count() > 0)
            {
                if (!this.DesignMode)
                {
                    if (WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser))
                    {
                        string IframeScriptKeyName = "MoveNavbarIframeScript";
                        if (!Page.ClientScript.IsClientScriptBlockRegistered(GetType(), IframeScriptKeyName))
                        {
                            StringBuilder script = new StringBuilder();
                            script.AppendLine("function moveIframe(divID,frameID){");
                            script.AppendLine("var elem = document.getElementById(divID);");
                            script.AppendLine("var frame = document.getElementById(frameID);");
                            script.AppendLine("frame.style.visibility='visible';");
                            script.AppendLine("frame.style.left = elem.offsetLeft + 'px';");
                            script.AppendLine("frame.style.top = elem.offsetTop + 'px';");
                            script.AppendLine("frame.style.height = elem.offsetHeight + 'px';");
                            script.AppendLine("frame.style.width = elem.offsetWidth + 'px';");
                            script.AppendLine("frame.style.zIndex = elem.style.zIndex - 1;");
                            script.AppendLine("}");
                            ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), IframeScriptKeyName, script.ToString(), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A helper method to build a link button's command argument for a menu item.
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private string BuildMenuLinkCommandArgument(NavBarMenuItem m)
        {
            if (m.IsParent)
                return m.NavigateUrl + "," + m.MenuID.ToString() + "," + m.MenuID.ToString();
            else
                return m.NavigateUrl + "," + m.ParentID.ToString() + "," + m.MenuID.ToString();
        }

        #endregion

        #region Render Methods

        /// <summary>
        /// Overrideable method to add the outer most tag elements.  This method write the outer most opening <div> tag.
        /// </summary>
        /// <param name="writer">The HTML Writer</param>
        protected virtual void RenderOuterControlBegin(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);

            if (String.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, _CSS_NAVBAR);
            else
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);

            foreach (string key in Style.Keys)
            {
                writer.AddStyleAttribute(key, Style[key]);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        /// <summary>
        /// Overrideable method to add the outer most tag elements.  This method write the outer most closing <div> tag.
        /// </summary>
        /// <param name="writer">The HTML Writer</param>
        protected virtual void RenderOuterControlEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        /// <summary>
        /// Overrideable method to write the stand alone Link Button and/or Hyperlink menu control that was just added to the <see cref="CompositeControl"/> controls object.
        /// </summary>
        /// <param name="m">The <see cref="NavBarMenuItem"/> object used to retrieve the control object. </param>
        /// <param name="writer">The <see cref="HtmlTextWriter" /> used to render the control.</param>
        protected virtual void RenderChildMenuWebControl(NavBarMenuItem m, HtmlTextWriter writer)
        {
            WebControl linkOrHpObj;
            linkOrHpObj = (WebControl)FindControl(m.MenuTextID);

            if (linkOrHpObj != null)
            {
                linkOrHpObj.CssClass = _CSS_CHILD_MENU_ITEM;
                linkOrHpObj.RenderControl(writer);
            }
        }

        /// <summary>
        /// Overrideable method to write the stand alone Link Button and Hyperlink parent menu control that was just added to the <see cref="CompositeControl"/> controls object.
        /// </summary>
        /// <param name="m">The <see cref="NavBarMenuItem"/> object used to retrieve the control object.</param>
        /// <param name="writer">The <see cref="HtmlTextWriter"/>> used to render the control.</param>
        protected virtual void RenderParentWebControl(NavBarMenuItem m, HtmlTextWriter writer)
        {
            WebControl linkOrHpObj;
            linkOrHpObj = (WebControl)FindControl(m.MenuTextID);
            if (linkOrHpObj != null)
            {
                if (m.MenuID == _selectedParentId)
                    linkOrHpObj.CssClass = _CSS_NAVBUTTON_SELECTED;
                else
                {
                    linkOrHpObj.CssClass = _CSS_NAVBUTTON;
                    linkOrHpObj.Attributes.Add("onmousedown", "this.className='" + _CSS_NAVBUTTON_PRESS + "';");
                    linkOrHpObj.Attributes.Add("onmouseover", "this.className='" + _CSS_NAVBUTTON_HOVER + "';");
                    linkOrHpObj.Attributes.Add("onmouseout", "this.className='" + linkOrHpObj.CssClass + "';");
                }
                linkOrHpObj.RenderControl(writer);
                writer.WriteLine();
            }
        }

        /// <summary>
        /// Method to create the mouse over Javascript for a drop down button.
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        private string GetDropDownMouseOverScript(string uniqueID)
        {
            StringBuilder mouseover = new StringBuilder();
            mouseover.Append("document.getElementById('" + uniqueID + "_button').className='" + _CSS_PARENT_BUTTON_OVER + "'; ");
            mouseover.Append("document.getElementById('" + uniqueID + "_dropdown').style.display=''; ");

            if (!DesignMode && WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser))
                mouseover.Append("moveIframe('" + uniqueID + "_dropdown','" + this.ClientID + "_iframe');");

            return mouseover.ToString();
        }

        /// <summary>
        /// Method to create the mouse out Javascript for a drop down button.
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <param name="buttonCssClass"></param>
        /// <returns></returns>
        private string GetDropDownMouseOutScript(string uniqueID, string buttonCssClass)
        {
            StringBuilder mouseout = new StringBuilder();
            mouseout.Append("document.getElementById('" + uniqueID + "_button').className='" + buttonCssClass + "'; ");
            mouseout.Append("document.getElementById('" + uniqueID + "_dropdown').style.display='none'; ");

            if (!DesignMode && WebControlUtilities.IsBrowserIE6orLower(this.Page.Request.Browser))
                mouseout.Append("document.getElementById('" + this.ClientID + "_iframe').style.visibility='hidden'; ");

            return mouseout.ToString();
        }

        /// <summary>
        /// Overrideable method to start the creation of a drop down menu button and child buttons
        /// </summary>
        /// <param name="m">The NavBarMenuItem object that will be used as the name of the drop down button</param>
        /// <param name="writer"></param>
        protected virtual void RenderMenuDropDownBegin(NavBarMenuItem m, HtmlTextWriter writer)
        {
            String buttonCssClass;
            if (m.MenuID == _selectedParentId)
                buttonCssClass = _CSS_PARENT_BUTTON_SELECTED;
            else
                buttonCssClass = _CSS_PARENT_BUTTON;

            writer.AddAttribute("id", this.ClientID + "_" + m.MenuTextID);
            writer.AddStyleAttribute("float", "left");
            writer.AddStyleAttribute("clear", "none");
            writer.AddStyleAttribute("overflow", "hidden");
            writer.AddAttribute("onmouseover", GetDropDownMouseOverScript(ClientID + "_" + m.MenuTextID));
            writer.AddAttribute("onclick", GetDropDownMouseOverScript(ClientID + "_" + m.MenuTextID));
            writer.AddAttribute("onmouseout", GetDropDownMouseOutScript(ClientID + "_" + m.MenuTextID, buttonCssClass));
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            { //Drop Down Button;
                writer.WriteBeginTag("div");
                writer.WriteAttribute("id", this.ClientID + "_" + m.MenuTextID + "_button");
                writer.WriteAttribute("class", buttonCssClass);
                writer.WriteAttribute("title", m.MenuDescription, true);
                writer.Write(HtmlTextWriter.TagRightChar);

                writer.WriteEncodedText(m.MenuText);
                writer.WriteEndTag("div");
                writer.WriteLine();
            }

            writer.AddStyleAttribute("float", "left");
            if (DropDownMenuPosition == NavBarMenuPosition.RightOfMenuItem)
                writer.AddStyleAttribute("clear", "none");
            else
                writer.AddStyleAttribute("clear", "both");

            writer.AddStyleAttribute("font-size", "0px");
            writer.AddStyleAttribute("height", "0px");
            writer.AddStyleAttribute("margin", "0px");
            writer.AddStyleAttribute("padding", "0px");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute("id", this.ClientID + "_" + m.MenuTextID + "_dropdown");
            writer.AddStyleAttribute("display", "none");
            writer.AddStyleAttribute("position", "absolute");
            writer.AddStyleAttribute("z-index", "100");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddStyleAttribute("position", "relative");
            writer.AddStyleAttribute("overflow", "hidden");
            if (!DropDownMenuXOffset.IsEmpty)
                writer.AddStyleAttribute("left", DropDownMenuXOffset.ToString());
            if (!DropDownMenuYOffset.IsEmpty)
                writer.AddStyleAttribute("top", DropDownMenuYOffset.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            writer.AddAttribute(HtmlTextWriterAttribute.Class, _CSS_CHILD_MENU);

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        /// <summary>
        /// OverrideableMethod to ending the creation of the drop down menu button and child buttons.
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void RenderMenuDropDownEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.WriteLine();
        }

        #endregion

        #region Localized Helper Methods

        /// <summary>
        /// LINQ query method to return all the parent menu items in the data source
        /// </summary>
        /// <returns>The list of menu items with IsParent equal to true</returns>
        private IEnumerable<NavBarMenuItem> GetParentItems()
        {
            return from x in this.DataSource where x.IsParent select x;
        }

        /// <summary>
        /// LINQ query method to return all the children menu items for a parent menu item.
        /// </summary>
        /// <returns>The list of menu items with IsParent equal to false and based on the ParentID argument</returns>
        private IEnumerable<NavBarMenuItem> GetChildrenItems(int parentID)
        {
            return from x in this.DataSource where !x.IsParent && x.ParentID == parentID && !x.HideInMenu select x;
        }


        /// <summary>
        /// LINQ helper query method to get the menu ID of the "Selected" parent menu item
        /// </summary>
        /// <returns></returns>
        protected int GetSelectedParentId()
        {
            NavBarMenuItem selectedItem = (from m in this.DataSource where String.Compare(Page.AppRelativeVirtualPath, m.NavigateUrl, true) == 0 select m).FirstOrDefault();

            if (selectedItem != null && !DesignMode)
            {
                if (selectedItem.IsParent)
                    return selectedItem.MenuID;
                else
                    return selectedItem.ParentID;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns a List of Design-Time NavBarMenuItem objects as a helper method to Control Designer.
        /// </summary>
        protected List<NavBarMenuItem> GetDesignTimeDataSource()
        {
            return new List<NavBarMenuItem>{
				new NavBarMenuItem() {MenuID=1, ParentID=0, MenuText="MenuItem 1", MenuDescription="MenuItemDescription", NavigateUrl="#",HideInMenu=false,OpenInNewWindow=false},
				new NavBarMenuItem() {MenuID=2, ParentID=0, MenuText="MenuItem 2", MenuDescription="MenuItemDescription", NavigateUrl="#",HideInMenu=false,OpenInNewWindow=false},
				new NavBarMenuItem() {MenuID=3, ParentID=0, MenuText="MenuItem 3", MenuDescription="MenuItemDescription", NavigateUrl="#",HideInMenu=false,OpenInNewWindow=false},
				new NavBarMenuItem() {MenuID=4, ParentID=3, MenuText="MenuItem 3", MenuDescription="MenuItemDescription", NavigateUrl="#",HideInMenu=false,OpenInNewWindow=false},
				new NavBarMenuItem() {MenuID=5, ParentID=3, MenuText="MenuItem 3", MenuDescription="MenuItemDescription", NavigateUrl="#",HideInMenu=false,OpenInNewWindow=false}};
        }

        #endregion

        #region Public Enums
        /// <summary>
        /// Specifies the position of a drop down menu relative to its menu item.
        /// </summary>
        public enum NavBarMenuPosition
        {
            BelowMenuItem = 1,
            RightOfMenuItem = 2
        }

        #endregion
    }

    #region General Page Class

    public class ModalTrigger
    {
        public string ControlId { get; set; }
        internal string ControlUniqueId { get; set; }
        public string ControlClientId { get; set; }
    }

    /// <summary>
    /// Class containing the required properties for any event handler delegate from a NavBar.
    /// </summary>
    public class NavBarClickArgs : EventArgs
    {
        public string NavigateUrl { get; set; }
        public int ClickedItemParentID { get; set; }
        public int ClickedItemMenuID { get; set; }
    }

    public delegate void NavBarClickedEventHandler(NavBarClickArgs clickArgs);

    #endregion
}
