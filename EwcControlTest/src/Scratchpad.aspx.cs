/*
 * Binds the ImqNavBar control on the first request to a hard-coded menu of seven entries built by
 * GetUserNavigation; postbacks skip binding.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EnhancedWebControls;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Configuration;

namespace EwcControlTest
{
    public partial class Scratchpad : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // On a postback the bar gets no data source from this page, so what it shows then
            // depends on the control itself.
            if (!this.Page.IsPostBack)
            {
                ImqNavBar.DataSource = GetUserNavigation();
                ImqNavBar.DataBind();
            }
        }

        /// <summary>
        /// Builds four top-level entries with ParentID 0 and three children of MenuID 4, the Admin
        /// entry, which has no NavigateUrl of its own. MenuIDs run from 1 to 6 and then 8, with no
        /// 7. The links use the app-relative "~/" form, and a new list is built on each call.
        /// </summary>
        private List<NavBarMenuItem> GetUserNavigation()
        {
            List<NavBarMenuItem> items = new List<NavBarMenuItem>();

            items.Add(new NavBarMenuItem() { MenuText = "Home", MenuID = 1, NavigateUrl = "~/Default.aspx", MenuDescription = "IMQ Home Page", ParentID = 0, HideInMenu = false, OpenInNewWindow = false });
            items.Add(new NavBarMenuItem() { MenuText = "New Request", MenuID = 2, NavigateUrl = "~/NewRequest.aspx", MenuDescription = "Submit a new IMQ Request", ParentID = 0, HideInMenu = false, OpenInNewWindow = false });
            items.Add(new NavBarMenuItem() { MenuText = "Search Requests", MenuID = 3, NavigateUrl = "~/SearchRequests.aspx", MenuDescription = "Search existing IMQ Requests", ParentID = 0, HideInMenu = false, OpenInNewWindow = false });
            items.Add(new NavBarMenuItem() { MenuText = "Admin", MenuID = 4, NavigateUrl = null, MenuDescription = "IMQ Administration", ParentID= 0, HideInMenu = false, OpenInNewWindow = false });
            items.Add(new NavBarMenuItem() { MenuText = "Users", MenuID = 5, NavigateUrl = "~/Admin/UserAdmin.aspx", MenuDescription = "Add, Remove and Modify IMQ Users", ParentID = 4, HideInMenu = false, OpenInNewWindow = false });
            items.Add(new NavBarMenuItem() { MenuText = "Heirarchy", MenuID = 6, NavigateUrl = "~/Admin/Hierarchy.aspx", MenuDescription = "Modify the IMQ Approver Heirarchy", ParentID = 4,  HideInMenu = false, OpenInNewWindow = false });
            items.Add(new NavBarMenuItem() { MenuText = "Lookup Tables", MenuID = 8, NavigateUrl = "~/Admin/LookupTables.aspx", MenuDescription = "Projects Table, Status Table, etc...", ParentID = 4, HideInMenu = false, OpenInNewWindow = false });

            return items;
        }
    }
}
