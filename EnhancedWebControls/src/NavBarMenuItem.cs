/*
 * Serializable data holder for one navigation menu entry: its ID, the ID of its parent, display
 * text, description, target URL, and flags for hiding it and for opening it in a new window.
 * Entries form a tree through ParentID. IsParent is true for any ParentID of zero or less, and
 * MenuTextID builds an identifier from the parent ID and the entry's own ID.
 */
#region Using Directives

using System;

#endregion

namespace EnhancedWebControls
{
    /// <summary>
    /// Implementation of a NavBarMenuItem used in the ASP.NET NavBar control, which is intended
    /// to replace the ASP.NET Menu Control - Property/Object Naming convenction is designed
    /// to provide flexiblity in the management of the menu resources
    /// </summary>
    [Serializable()]
    public class NavBarMenuItem
    {
        #region Private Class Properties
        private int _menuID;
        private int _parentID;
        private string _menuText;
        private string _menuDescription;
        private string _navigateURL;
        private bool _hideInMenu;
        private bool _openInNewWindow;
        #endregion

        #region Public Class Properties
        public int MenuID
        {
            set { _menuID = value; }
            get { return _menuID; }
        }

        public int ParentID
        {
            set { _parentID = value; }
            get { return _parentID; }
        }

        public string MenuText
        {
            set { _menuText = value; }
            get { return _menuText; }
        }

        public string MenuDescription
        {
            set { _menuDescription = value; }
            get { return _menuDescription; }
        }

        public string NavigateUrl
        {
            set { _navigateURL = value; }
            get { return _navigateURL; }
        }

        public bool HideInMenu
        {
            set { _hideInMenu = value;  }
            get { return _hideInMenu; }
        }

        public bool OpenInNewWindow
        {
            set { _openInNewWindow = value; }
            get { return _openInNewWindow; }
        }

        public bool IsParent
        {
            // A ParentID of 0 or a negative value marks a top-level entry. For example, ParentID 0
            // gives true and ParentID 4 gives false.
            get { return this.ParentID <= 0; }
        }
        protected internal string MenuTextID
        {
            // For ParentID 3 and MenuID 12 this yields "menuItem_3_12". Two entries with the same
            // pair of IDs produce the same value.
            get { return "menuItem_" + ParentID.ToString() + "_" + MenuID.ToString(); }
        }
#endregion

    }
}
