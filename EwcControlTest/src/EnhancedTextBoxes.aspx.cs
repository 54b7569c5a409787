/*
 * Code-behind for a page of EnhancedTextBox controls: each load applies the Site1 master's skin
 * class to all ten boxes and hides both result labels. Each of the two postback handlers echoes
 * the sending box's text into its own label, so only the label for the event just raised is shown.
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
    public partial class EnhancedTextBoxes : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string cssClass = ""; 
            if(((Site1)this.Master).ApplySkin)  cssClass ="MySkin";

            EnhancedTextBox1.CssClass = cssClass;
            EnhancedTextBox2.CssClass = cssClass;
            EnhancedTextBox3.CssClass = cssClass;
            EnhancedTextBox4.CssClass = cssClass;
            EnhancedTextBox5.CssClass = cssClass;
            EnhancedTextBox6.CssClass = cssClass;
            EnhancedTextBox8.CssClass = cssClass;
            EnhancedTextBox7.CssClass = cssClass;
            txtTestBox1.CssClass = cssClass;
            txtTestBox2.CssClass = cssClass;

            // Handlers run after Page_Load, so hiding both labels here means a label stays visible
            // only on the postback whose handler set it.
            lblResults1.Visible = false;
            lblResults2.Visible = false;
        }
        protected void TestAutoPostBackNormal(object sender, EventArgs e)
        {
            // The typed text is HTML-encoded before it goes into the label, which writes its Text
            // unescaped.
            lblResults1.Text = "You typed: " + HttpUtility.HtmlEncode(((EnhancedTextBox)sender).Text);
            lblResults1.Visible = true;
        }

        protected void TestAutoPostBackOnKeyUp(object sender, EventArgs e)
        {
            lblResults2.Text = "You typed: " + HttpUtility.HtmlEncode(((EnhancedTextBox)sender).Text);
            lblResults2.Visible = true;
        }
    }
}
