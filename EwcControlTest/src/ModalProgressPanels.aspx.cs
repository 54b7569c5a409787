/*
 * Code-behind for a test page whose postback handlers block the request thread for five seconds
 * and then write the current time into a label. The response therefore arrives no sooner than five
 * seconds after the event. One handler instead toggles the item panel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Threading;

namespace EwcControlTest {
    public partial class ModalProgressPanels : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {

        }

        protected void ddlTestDropDown_ChangeIndex(object sender, EventArgs e) {
            // Thread.Sleep holds the worker thread for the full 5000 ms; the label's time shows
            // when the delay ended.
            Thread.Sleep(5000);
            Label1.Text = DateTime.Now.ToLongTimeString();
        }
        protected void TestPanel1_Click(object sender, EventArgs e) {
            Thread.Sleep(5000);
            Label1.Text = DateTime.Now.ToLongTimeString();
        }
        protected void TestPanel2_Click(object sender, EventArgs e) {
            Thread.Sleep(5000);
            Label2.Text = DateTime.Now.ToLongTimeString();
        }
        protected void togglePanels(object sender, EventArgs e) {
            // Each call flips the current state. A panel with Visible false is not rendered at
            // all.
            pnlItems.Visible = (!pnlItems.Visible);
        }
    }
}
