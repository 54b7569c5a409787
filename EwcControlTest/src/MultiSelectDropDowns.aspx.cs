/*
 * Code-behind for a page of MultiSelectDropDown controls. On the first request three of them are
 * bound to the same eighteen generated items, with SelectedValue set before binding on two and
 * after binding on the third; later postbacks do no binding. A selection change runs the handler,
 * which joins the sender's selected values into the result label. The label is cleared and hidden
 * on every load, so it shows only after that handler has run.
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
    public partial class MultiSelectDropDowns : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            lblResults1.Text = null;
            lblResults1.Visible = false;

            if (!this.Page.IsPostBack)
            {
                //Prepopulate the Boxes
                MultiSelectDropDown2.SelectedValue = "1";
                MultiSelectDropDown2.SelectedValue = "3";
                MultiSelectDropDown2.DataSource = GetItems();
                MultiSelectDropDown2.DataTextField = "x";
                MultiSelectDropDown2.DataValueField = "y";
                MultiSelectDropDown2.DataBind();

                MultiSelectDropDown3.DataSource = GetItems();
                MultiSelectDropDown3.DataTextField = "x";
                MultiSelectDropDown3.DataValueField = "y";
                MultiSelectDropDown3.SelectedValue = "3";
                MultiSelectDropDown3.SelectedValue = "5";
                MultiSelectDropDown3.DataBind();

                MultiSelectDropDown5.DataSource = GetItems();
                MultiSelectDropDown5.DataTextField = "x";
                MultiSelectDropDown5.DataValueField = "y";
                MultiSelectDropDown5.DataBind();
                MultiSelectDropDown5.SelectedValue = "2";
            }
        }
        /// <summary>
        /// Returns a fresh array on each call, typed as object because an anonymous type can't be
        /// named in a signature. x holds the display text and y the integer value, matching the
        /// DataTextField and DataValueField names, so item n reads "Test Item n" with value n for n
        /// from 1 to 18.
        /// </summary>
        private object GetItems()
        {
            var items = new[]{new { x = "Test Item 1", y = 1 }, 
                              new { x = "Test Item 2", y = 2 }, 
                              new { x = "Test Item 3", y = 3 }, 
                              new { x = "Test Item 4", y = 4 }, 
                              new { x = "Test Item 5", y = 5 }, 
                              new { x = "Test Item 6", y = 6 }, 
                              new { x = "Test Item 7", y = 7 }, 
                              new { x = "Test Item 8", y = 8 }, 
                              new { x = "Test Item 9", y = 9 }, 
                              new { x = "Test Item 10", y = 10 }, 
                              new { x = "Test Item 11", y = 11 }, 
                              new { x = "Test Item 12", y = 12 }, 
                              new { x = "Test Item 13", y = 13 }, 
                              new { x = "Test Item 14", y = 14 }, 
                              new { x = "Test Item 15", y = 15 }, 
                              new { x = "Test Item 16", y = 16 }, 
                              new { x = "Test Item 17", y = 17 }, 
                              new { x = "Test Item 18", y = 18 } };

            return items; 
        }

        protected void ddlMultiSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            string resultString = string.Empty;

            // Values are joined with ", " only between entries: picking values 3 and 5 gives "3,
            // 5", and an empty selection leaves the text as "You Selected: ".
            foreach (string value in ((MultiSelectDropDown)sender).SelectedValues)
            {
                if (resultString.Length > 0)
                    resultString += ", ";
                resultString += value;
            }

            lblResults1.Text = "You Selected: " + HttpUtility.HtmlEncode(resultString);
            lblResults1.Visible = true;
        }
    }
}
