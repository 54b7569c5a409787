/*
 * Master page shared by the test pages. It exposes the state of its skin checkbox to content pages
 * and supplies two hard-coded static data sources: a flat menu list whose entries point to their
 * parents by ID, and a list of US states with abbreviations. Content pages reach the checkbox by
 * casting Master to this type, as the calendar page does. The static lists need no page instance
 * and are rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EnhancedWebControls;

namespace EwcControlTest {
    public partial class Site1 : System.Web.UI.MasterPage {

        /// <summary>
        /// Reads the checkbox each time instead of caching it. Posted control state is loaded
        /// before a content page's Page_Load, so after a postback with the box ticked this returns
        /// true.
        /// </summary>
        public bool ApplySkin {
            get {
                return chkSkinned.Checked;
            }
        }

        protected void Page_Load(object sender, EventArgs e) {
            if (!Page.IsPostBack) {
            }
        }

        /// <summary>
        /// Returns a new list on each call, so callers can filter or reorder it without affecting
        /// later calls. The tree is encoded flatly: ParentID 0 marks a top-level entry, and any
        /// other ParentID names the MenuID of its group. For example, EnhancedTextBox (3) sits
        /// under Labeled Inputs (2).
        /// </summary>
        public static List<NavBarMenuItem> GetMenuItems() {

            var myList = new List<NavBarMenuItem>();
            // Only this entry sets HideInMenu and OpenInNewWindow explicitly; the others keep
            // whatever defaults NavBarMenuItem gives them.
            myList.Add(new NavBarMenuItem() { MenuID = 1, ParentID = 0, MenuText = "Home", MenuDescription = "Default Page", NavigateUrl = "~/Default.aspx", HideInMenu = false, OpenInNewWindow = false });

            // Group headers like this one have no NavigateUrl; they only gather the entries whose
            // ParentID is 2.
            myList.Add(new NavBarMenuItem() { MenuID = 2, ParentID = 0, MenuText = "Labeled Inputs", MenuDescription = "Test the Labeled Input Controls" });
            myList.Add(new NavBarMenuItem() { MenuID = 3, ParentID = 2, MenuText = "EnhancedTextBox", MenuDescription = "Test the Enhanced Text Box Control", NavigateUrl = "~/EnhancedTextBoxes.aspx" });
            myList.Add(new NavBarMenuItem() { MenuID = 4, ParentID = 2, MenuText = "EnhancedDropDown", MenuDescription = "Test the Enhanced Drop Down Control", NavigateUrl = "~/EnhancedDropDowns.aspx" });
            myList.Add(new NavBarMenuItem() { MenuID = 5, ParentID = 2, MenuText = "EnhancedCheckBox", MenuDescription = "Test the Enhanced Check Box Control", NavigateUrl = "~/EnhancedCheckBoxes.aspx" });
            myList.Add(new NavBarMenuItem() { MenuID = 6, ParentID = 2, MenuText = "EnhancedCalendar", MenuDescription = "Test the Enhanced Calendar Control", NavigateUrl = "~/EnhancedCalendars.aspx" });
            // Order within a group follows list position, not MenuID, so ID 16 comes after ID 6
            // here.
            myList.Add(new NavBarMenuItem() { MenuID = 16, ParentID = 2, MenuText = "MultiSelectDropDown", MenuDescription = "Test the Multi Select Drop Down Control", NavigateUrl = "~/MultiSelectDropDowns.aspx" });

            myList.Add(new NavBarMenuItem() { MenuID = 7, ParentID = 0, MenuText = "Buttons", MenuDescription = "Test the Enhanced Buttons" });
            // Both children of group 7 set HideInMenu to true, as do MessageBox and
            // CustomMessagePanel under group 10. In that group only PopUpPanel and
            // ModalProgressPanels leave the flag unset.
            myList.Add(new NavBarMenuItem() { MenuID = 8, ParentID = 7, MenuText = "EnhancedButton", MenuDescription = "Test the Enhanced Button", NavigateUrl = "~/EnhancedButtons.aspx", HideInMenu = true });
            myList.Add(new NavBarMenuItem() { MenuID = 9, ParentID = 7, MenuText = "EnhancedLinkButton", MenuDescription = "Test the Enhanced Link Button", NavigateUrl = "~/EnhancedLinkButtons.aspx", HideInMenu = true });

            myList.Add(new NavBarMenuItem() { MenuID = 10, ParentID = 0, MenuText = "Panels & Popups", MenuDescription = "Test Panels and Popups" });
            myList.Add(new NavBarMenuItem() { MenuID = 11, ParentID = 10, MenuText = "MessageBox", MenuDescription = "Test the MessageBox Control", NavigateUrl = "~/MessageBoxes.aspx", HideInMenu = true });
            myList.Add(new NavBarMenuItem() { MenuID = 12, ParentID = 10, MenuText = "CustomMessagePanel", MenuDescription = "Test the CustomMessagePanel Control", NavigateUrl = "~/CustomMessagePanel.aspx", HideInMenu = true });
            myList.Add(new NavBarMenuItem() { MenuID = 13, ParentID = 10, MenuText = "PopUpPanel", MenuDescription = "Test the PopUpPanel Control", NavigateUrl = "~/PopUpPanels.aspx" });
            myList.Add(new NavBarMenuItem() { MenuID = 14, ParentID = 10, MenuText = "ModalProgressPanels", MenuDescription = "Test the ModalProgressPanel Control", NavigateUrl = "~/ModalProgressPanels.aspx" });

            // A top-level entry that carries its own NavigateUrl and has no children in this list.
            myList.Add(new NavBarMenuItem() { MenuID = 15, ParentID = 0, MenuText = "NavBars", MenuDescription = "Test the NavBar Control", NavigateUrl = "~/NavBars.aspx" });


            // The list holds sixteen entries with MenuIDs 1 to 16, each used once, so every
            // ParentID names a single group. Groups 2, 7 and 10 have children, while Home and
            // NavBars stand alone.
            return myList;
        }

        /// <summary>
        /// Like GetMenuItems, this builds a fresh list per call. It holds 51 entries, the 50 states
        /// plus the District of Columbia, each pairing a two-letter postal abbreviation with the
        /// full name.
        /// </summary>
        public static List<UsState> GetUsStatesList() {
            var myList = new List<UsState>();
            // Entries are added in the order shown. That order is not by abbreviation (AL precedes
            // AK) and not strictly by name (District of Columbia precedes Delaware). Anything
            // bound to this list shows that order unless it sorts.
            myList.Add(new UsState() { Abbreviation = "AL", Name = "Alabama" });
            myList.Add(new UsState() { Abbreviation = "AK", Name = "Alaska" });
            myList.Add(new UsState() { Abbreviation = "AZ", Name = "Arizona" });
            myList.Add(new UsState() { Abbreviation = "AR", Name = "Arkansas" });
            myList.Add(new UsState() { Abbreviation = "CA", Name = "California" });
            myList.Add(new UsState() { Abbreviation = "CO", Name = "Colorado" });
            myList.Add(new UsState() { Abbreviation = "CT", Name = "Connecticut" });
            myList.Add(new UsState() { Abbreviation = "DC", Name = "District of Columbia" });
            myList.Add(new UsState() { Abbreviation = "DE", Name = "Delaware" });
            myList.Add(new UsState() { Abbreviation = "FL", Name = "Florida" });
            myList.Add(new UsState() { Abbreviation = "GA", Name = "Georgia" });
            myList.Add(new UsState() { Abbreviation = "HI", Name = "Hawaii" });
            myList.Add(new UsState() { Abbreviation = "ID", Name = "Idaho" });
            myList.Add(new UsState() { Abbreviation = "IL", Name = "Illinois" });
            myList.Add(new UsState() { Abbreviation = "IN", Name = "Indiana" });
            myList.Add(new UsState() { Abbreviation = "IA", Name = "Iowa" });
            myList.Add(new UsState() { Abbreviation = "KS", Name = "Kansas" });
            myList.Add(new UsState() { Abbreviation = "KY", Name = "Kentucky" });
            myList.Add(new UsState() { Abbreviation = "LA", Name = "Louisiana" });
            myList.Add(new UsState() { Abbreviation = "ME", Name = "Maine" });
            myList.Add(new UsState() { Abbreviation = "MD", Name = "Maryland" });
            myList.Add(new UsState() { Abbreviation = "MA", Name = "Massachusetts" });
            myList.Add(new UsState() { Abbreviation = "MI", Name = "Michigan" });
            myList.Add(new UsState() { Abbreviation = "MN", Name = "Minnesota" });
            myList.Add(new UsState() { Abbreviation = "MS", Name = "Mississippi" });
            myList.Add(new UsState() { Abbreviation = "MO", Name = "Missouri" });
            myList.Add(new UsState() { Abbreviation = "MT", Name = "Montana" });
            myList.Add(new UsState() { Abbreviation = "NE", Name = "Nebraska" });
            myList.Add(new UsState() { Abbreviation = "NV", Name = "Nevada" });
            myList.Add(new UsState() { Abbreviation = "NH", Name = "New Hampshire" });
            myList.Add(new UsState() { Abbreviation = "NJ", Name = "New Jersey" });
            myList.Add(new UsState() { Abbreviation = "NM", Name = "New Mexico" });
            myList.Add(new UsState() { Abbreviation = "NY", Name = "New York" });
            myList.Add(new UsState() { Abbreviation = "NC", Name = "North Carolina" });
            myList.Add(new UsState() { Abbreviation = "ND", Name = "North Dakota" });
            myList.Add(new UsState() { Abbreviation = "OH", Name = "Ohio" });
            myList.Add(new UsState() { Abbreviation = "OK", Name = "Oklahoma" });
            myList.Add(new UsState() { Abbreviation = "OR", Name = "Oregon" });
            myList.Add(new UsState() { Abbreviation = "PA", Name = "Pennsylvania" });
            myList.Add(new UsState() { Abbreviation = "RI", Name = "Rhode Island" });
            myList.Add(new UsState() { Abbreviation = "SC", Name = "South Carolina" });
            myList.Add(new UsState() { Abbreviation = "SD", Name = "South Dakota" });
            myList.Add(new UsState() { Abbreviation = "TN", Name = "Tennessee" });
            myList.Add(new UsState() { Abbreviation = "TX", Name = "Texas" });
            myList.Add(new UsState() { Abbreviation = "UT", Name = "Utah" });
            myList.Add(new UsState() { Abbreviation = "VT", Name = "Vermont" });
            myList.Add(new UsState() { Abbreviation = "VA", Name = "Virginia" });
            myList.Add(new UsState() { Abbreviation = "WA", Name = "Washington" });
            myList.Add(new UsState() { Abbreviation = "WV", Name = "West Virginia" });
            myList.Add(new UsState() { Abbreviation = "WI", Name = "Wisconsin" });
            myList.Add(new UsState() { Abbreviation = "WY", Name = "Wyoming" });

            return myList;
        }

    }
}
