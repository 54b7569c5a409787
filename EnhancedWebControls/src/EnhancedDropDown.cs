/*
 * Wraps an ASP.NET DropDownList inside the two-sided LabeledInput layout and exposes its items,
 * data binding, selection and AutoPostBack as its own properties. Every wrapper calls
 * EnsureChildControls, so the inner list exists whenever a property is touched. The inner
 * SelectedIndexChanged event is raised again with this control as the sender. SetDefaultRow keeps
 * one row first in the list, also after DataBind. Render writes either the selected item's text as
 * a read-only label or the styled list.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace EnhancedWebControls
{
    /// <summary>
    /// Renders a LabeledInput with a HTML select list.
    /// </summary>
    [DefaultEvent("SelectedIndexChanged")]
    [DefaultProperty("SelectedValue")]
    [ToolboxData("<{0}:EnhancedDropDown runat=server></{0}:EnhancedDropDown>")]
    [ParseChildren(true, "Items")]
    public class EnhancedDropDown : LabeledInput
    {
        #region Events

        /// <summary>
        /// Occurs when the selection of the list changes between posts to the server.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        void RightDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectedIndexChanged(this, e);
        }

        protected virtual void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        #endregion

        #region Sub-Control Properties

        protected DropDownList _rightDropDown;
        public DropDownList RightDropDown
        {
            get { EnsureChildControls(); return _rightDropDown; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the items of the list; markup can list them as asp:ListItem inside the tag.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [MergableProperty(false)]
        public ListItemCollection Items
        {
            get
            {
                EnsureChildControls();
                return _rightDropDown.Items;
            }
        }

        public object DataSource
        {
            get
            {
                EnsureChildControls();
                return _rightDropDown.DataSource;
            }
            set
            {
                EnsureChildControls();
                _rightDropDown.DataSource = value;
            }
        }

        public string DataTextField
        {
            get
            {
                EnsureChildControls();
                return _rightDropDown.DataTextField;
            }
            set
            {
                EnsureChildControls();
                _rightDropDown.DataTextField = value;
            }
        }

        public string DataValueField
        {
            get
            {
                EnsureChildControls();
                return _rightDropDown.DataValueField;
            }
            set
            {
                EnsureChildControls();
                _rightDropDown.DataValueField = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the selected item. A value that is not in the list leaves the
        /// selection as it is.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                EnsureChildControls();
                return _rightDropDown.SelectedValue;
            }
            set
            {
                EnsureChildControls();
                if (_rightDropDown.Items.FindByValue(value) != null)
                    _rightDropDown.SelectedValue = value;
            }
        }

        public ListItem SelectedItem
        {
            get
            {
                EnsureChildControls();
                return _rightDropDown.SelectedItem;
            }
        }

        public bool AutoPostBack
        {
            get
            {
                EnsureChildControls();
                return _rightDropDown.AutoPostBack;
            }
            set
            {
                EnsureChildControls();
                _rightDropDown.AutoPostBack = value;
            }
        }

        public override string ToolTip
        {
            get
            {
                EnsureChildControls();
                return base.ToolTip;
            }
            set
            {
                EnsureChildControls();
                base.ToolTip = value;
                _rightDropDown.ToolTip = value;
            }
        }

        #endregion

        #region Default Row

        /// <summary>
        /// Puts a row with this text and value first in the list. The row is kept in view state
        /// and put back after DataBind, so there is always exactly one.
        /// </summary>
        public void SetDefaultRow(string text, string value)
        {
            ViewState["DefaultRowText"] = text;
            ViewState["DefaultRowValue"] = value;
            InsertDefaultRow();
        }

        protected void InsertDefaultRow()
        {
            EnsureChildControls();
            if (ViewState["DefaultRowText"] == null)
                return;

            string value = (string)ViewState["DefaultRowValue"];
            ListItem existing = _rightDropDown.Items.FindByValue(value);
            if (existing != null)
                _rightDropDown.Items.Remove(existing);
            _rightDropDown.Items.Insert(0, new ListItem((string)ViewState["DefaultRowText"], value));
        }

        public override void DataBind()
        {
            EnsureChildControls();
            base.DataBind();
            InsertDefaultRow();
        }

        #endregion

        #region CreateChildControls

        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            base.CreateChildControls();

            _rightDropDown = new DropDownList();
            _rightDropDown.ID = "RightDropDown";
            _rightDropDown.SelectedIndexChanged += new EventHandler(RightDropDown_SelectedIndexChanged);
            Controls.Add(_rightDropDown);

            _leftLabel.AssociatedControlID = _rightDropDown.ID;
        }

        #endregion

        #region PreRender

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (Visible && !LabelMode && Enabled)
                SetDropDownClientScripts();
        }

        protected void SetDropDownClientScripts()
        {
            string fieldStyle = "EWC__DropDown";
            string labelStyle = "EWC__Label";
            if (ErrorMode)
            {
                fieldStyle = "EWC__ErrorDropDown";
                labelStyle = "EWC__ErrorLabel";
            }

            _rightDropDown.Attributes.Add("onfocus", "this.className='EWC__ActiveDropDown';document.getElementById('" +
                _leftLabel.ClientID + "').className='EWC__ActiveLabel';");
            _rightDropDown.Attributes.Add("onblur", "this.className='" + fieldStyle + "';document.getElementById('" +
                _leftLabel.ClientID + "').className='" + labelStyle + "';");
        }

        #endregion

        #region Render

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();

            RenderDesignTimeStyles(writer);

            RenderContainerBegin(writer, true);

            RenderLeftSide(writer);
            RenderRightContainerBegin(writer);

            if (LabelMode)
                RenderRightLabel(writer);
            else
                RenderRightDropDown(writer);

            RenderRightContainerEnd(writer);

            RenderContainerEnd(writer);
        }

        protected void RenderRightLabel(HtmlTextWriter writer)
        {
            RenderRightLabel(writer, SelectedItem != null ? HttpUtility.HtmlEncode(SelectedItem.Text) : string.Empty);
        }

        protected void RenderRightDropDown(HtmlTextWriter writer)
        {
            if (ErrorMode)
                _rightDropDown.CssClass = "EWC__ErrorDropDown";
            else
                _rightDropDown.CssClass = "EWC__DropDown";
            if (FieldWidth.Value > 0 && FieldWidth.Type == UnitType.Pixel)
                _rightDropDown.Style["width"] = (FieldWidth.Value - 2).ToString() + "px";

            _rightDropDown.RenderControl(writer);
        }

        #endregion
    }
}
