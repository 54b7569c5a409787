/*
 * Code-behind for a page with two NavBar controls fed from one static menu builder. On the first
 * request each bar is bound to its own new list of menu entries; NavigationBar1 has view state
 * turned off on every load, while NavigationBar2 keeps it. The menu is a flat list whose tree
 * shape comes from ParentID pointing at another entry's MenuID. Clicks on NavigationBar2 reach the
 * handler through NavBarClickArgs, which it writes out as HTML in the result label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using EnhancedWebControls;

namespace EwcControlTest
{
    public partial class NavBars : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on each request, before any binding, and only for NavigationBar1.
            NavigationBar1.EnableViewState = false;

            if (!this.Page.IsPostBack)
            {
                // GetMenuItems is called once per bar, so the two bars never share one list
                // instance.
                NavigationBar1.DataSource = GetMenuItems();
                NavigationBar2.DataSource = GetMenuItems();
                NavigationBar1.DataBind();
                NavigationBar2.DataBind();
            }
        }
        /// <summary>
        /// Fifteen entries, five of them top-level with ParentID 0 (MenuIDs 1, 10, 2, 7 and 15); 2
        /// holds 3 to 6, 7 holds 8 and 9, and 15 holds 11 to 14. No entry has MenuID 0, so 0 marks
        /// the top level. Parents 2, 7 and 15 have a null NavigateUrl and the others a "#"
        /// fragment; the list order is not MenuID order.
        /// </summary>
        public static List<NavBarMenuItem> GetMenuItems()
        {
            List<NavBarMenuItem> items = new List<NavBarMenuItem>();
            items.Add(new NavBarMenuItem() { MenuID = 1, ParentID = 0, MenuText = "Home" , MenuDescription="Default Page", NavigateUrl="#Default.aspx", OpenInNewWindow = false, HideInMenu = false});
            items.Add(new NavBarMenuItem() { MenuID = 10, ParentID = 0, MenuText = "NavBars", MenuDescription = "Test the NavBar Control", NavigateUrl = "#NavBars", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 2, ParentID = 0, MenuText = "Labeled Inputs", MenuDescription = "Test the Labeled Input Controls", NavigateUrl = null, OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 3, ParentID = 2, MenuText = "EnhancedTextBox", MenuDescription = "Test the Enhanced Text Box Control", NavigateUrl = "#EnhancedTextBox", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 4, ParentID = 2, MenuText = "EnhancedDropDown", MenuDescription = "Test the Enhanced Drop Down Control", NavigateUrl = "#EnhancedDropDown", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 5, ParentID = 2, MenuText = "EnhancedCheckBox", MenuDescription = "Test the Enhanced Check Box Control", NavigateUrl = "#EnhancedCheckBox", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 6, ParentID = 2, MenuText = "EnhancedCalendar", MenuDescription = "Test the Enhanced Calendar Control", NavigateUrl = "#EnhancedCalendar", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 7, ParentID = 0, MenuText = "Buttons", MenuDescription = "Test the Enhanced Buttons", NavigateUrl = null, OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 8, ParentID = 7, MenuText = "EnhancedButton", MenuDescription = "Test the Enhanced Button", NavigateUrl = "#EnhancedButton", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 9, ParentID = 7, MenuText = "EnhancedLinkButton", MenuDescription = "Test the Enhanced Link Button", NavigateUrl = "#EnhancedLinkButton", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 15, ParentID = 0, MenuText = "Panels & Popups", MenuDescription = "Test Panels and Popups", NavigateUrl = null, OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 11, ParentID = 15, MenuText = "MessageBox", MenuDescription = "Test the MessageBox Control", NavigateUrl = "#MessageBox", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 12, ParentID = 15, MenuText = "CustomMessagePanel", MenuDescription = "Test the CustomMessagePanel Control", NavigateUrl = "#CustomMessagePanel", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 13, ParentID = 15, MenuText = "PopUpPanel", MenuDescription = "Test the PopUpPanel Control", NavigateUrl = "#PopUpPanel", OpenInNewWindow = false, HideInMenu = false });
            items.Add(new NavBarMenuItem() { MenuID = 14, ParentID = 15, MenuText = "ModalProgressPanels", MenuDescription = "Test the ModalProgressPanel Control", NavigateUrl = "#ModalProgressPanels", OpenInNewWindow = false, HideInMenu = false });

            return items;
        }

        /// <summary>
        /// The click arguments are the handler's only parameter. The Label writes its Text
        /// unescaped, so the "&lt;br/&gt;" tags break lines while the URL is HTML-encoded; the IDs
        /// are numbers. For an entry with MenuID 8 and ParentID 7 the text contains "Clicked Item
        /// Menu Id: 8&lt;br/&gt;Clicked Item Parent Id: 7&lt;br/&gt;".
        /// </summary>
        protected void NavigationBar2_NavBarClicked(NavBarClickArgs clickArgs)
        {
            lblResults1.Text = "You clicked a menu item: <br/>";
            lblResults1.Text += "Clicked Item Menu Id: " + clickArgs.ClickedItemMenuID.ToString() + "<br/>";
            lblResults1.Text += "Clicked Item Parent Id: " + clickArgs.ClickedItemParentID.ToString() + "<br/>";
            lblResults1.Text += "Navigate Url: " + HttpUtility.HtmlEncode(clickArgs.NavigateUrl) + "<br/>";
            lblResults1.Visible = true;
        }
    }
}
