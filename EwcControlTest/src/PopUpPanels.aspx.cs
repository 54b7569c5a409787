/*
 * Code-behind whose two handlers drive PopUpPanel1's Hidden flag: one always hides the panel, and
 * the other flips it, so repeated toggles alternate between hidden and shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace EwcControlTest
{
    public partial class PopUpPanels : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void HidePanel(object sender, EventArgs e)
        {
            PopUpPanel1.Hidden = true;
        }
        protected void TogglePanel(object sender, EventArgs e)
        {
            PopUpPanel1.Hidden = !PopUpPanel1.Hidden;
        }
    }
}
