/*
 * Code-behind for a page of four EnhancedDropDown controls. Each load hides the result label and
 * sets the skin class from the Site1 master. Only the first request binds all four lists, and they
 * share one list of US states, taking their text from Name and their values from Abbreviation. A
 * selection change posts back to the handler, which reports the third list's value and text.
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

namespace EwcControlTest
{
    public partial class EnhancedDropDowns : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            lblResults1.Visible = false;

            string strCssClass = "";
            if (((Site1)this.Master).ApplySkin) strCssClass = "MySkin";
            EnhancedDropDown1.CssClass = strCssClass;
            EnhancedDropDown2.CssClass = strCssClass;
            EnhancedDropDown3.CssClass = strCssClass;
            EnhancedDropDown4.CssClass = strCssClass;

            // Binding runs on the first request only, so this code never replaces the items or the
            // selection on a postback.
            if (!this.Page.IsPostBack)
            {
                //Bind Drop Downs
                List<UsState> stateList = Site1.GetUsStatesList(); 
                
                EnhancedDropDown1.DataSource = stateList;
                EnhancedDropDown1.DataTextField = "Name";
                EnhancedDropDown1.DataValueField = "Abbreviation";
                EnhancedDropDown1.SetDefaultRow("Select A State...", "0");
                EnhancedDropDown1.DataBind();
                EnhancedDropDown1.SelectedValue = "NE";
                EnhancedDropDown1.SelectedValue = "NotFound";
               
                
                EnhancedDropDown2.DataSource = stateList;
                EnhancedDropDown2.DataTextField = "Name";
                EnhancedDropDown2.DataValueField = "Abbreviation";
                EnhancedDropDown2.DataBind();

                EnhancedDropDown4.DataSource = stateList;
                EnhancedDropDown4.DataTextField = "Name";
                EnhancedDropDown4.DataValueField = "Abbreviation";
                EnhancedDropDown4.DataBind();

                EnhancedDropDown3.DataSource = stateList;
                EnhancedDropDown3.DataTextField = "Name";
                EnhancedDropDown3.DataValueField = "Abbreviation";
                EnhancedDropDown3.DataBind();
                // The default row is added after DataBind here, the reverse of EnhancedDropDown1,
                // which sets it before binding.
                EnhancedDropDown3.SetDefaultRow("Select A State...", "0");
            }
        }

        /// <summary>
        /// Reads EnhancedDropDown3 directly, whatever the sender; both parts are HTML-encoded
        /// because the Label writes its Text into the page unescaped.
        /// </summary>
        protected void SelectedIndexChanged(object sender, EventArgs e)
        {
            //Display the selected value from th 3rd drop down
            lblResults1.Text = "You Selected: " + HttpUtility.HtmlEncode(EnhancedDropDown3.SelectedValue) + " - " + HttpUtility.HtmlEncode(EnhancedDropDown3.SelectedItem.Text);
            lblResults1.Visible = true;
        }

    }
}
