/*
 * Code-behind for a page of six EnhancedCheckBox controls: each load hides the result label and
 * applies the master's skin class to every box, and a checked-changed postback then shows the
 * sender's new state in that label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EnhancedWebControls;

namespace EwcControlTest
{
    public partial class EnhancedCheckBoxes : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            lblResults1.Text = null;
            lblResults1.Visible = false;

            string strCssClass = "";
            // The cast requires the page to use the Site1 master; when skinning is off the empty
            // string clears any class left from markup.
            if (((Site1)this.Master).ApplySkin) strCssClass = "MySkin";
            EnhancedCheckBox1.CssClass = strCssClass;
            EnhancedCheckBox2.CssClass = strCssClass;
            EnhancedCheckBox3.CssClass = strCssClass;
            EnhancedCheckBox4.CssClass = strCssClass;
            EnhancedCheckBox5.CssClass = strCssClass;
            EnhancedCheckBox6.CssClass = strCssClass;
        }

        protected void CheckChangedHandler(object sender, EventArgs e)
        {
            // The cast limits this handler to EnhancedCheckBox senders; a checked box produces
            // "Your checkbox is set to:True".
            lblResults1.Text = "Your checkbox is set to:" + ((EnhancedCheckBox)sender).Checked.ToString();
            lblResults1.Visible = true;
        }
    }
}
