/*
 * A LabeledInput whose right side is a closed box showing the texts of the selected items. Clicking
 * the box opens a list below it with a checkbox per item; a click outside closes it again, and with
 * AutoPostBack a changed selection posts back when the list closes. Each checkbox posts under its
 * own name (UniqueID$index); LoadPostData compares the posted selection with the one kept in view
 * state and SelectedIndexChanged is raised with this control as the sender when they differ.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace EnhancedWebControls
{
    /// <summary>
    /// Renders a LabeledInput with a drop-down list of checkboxes, so that several items can be selected.
    /// </summary>
    [ToolboxData("<{0}:MultiSelectDropDown runat=server></{0}:MultiSelectDropDown>")]
    [DefaultProperty("SelectedValues")]
    [DefaultEvent("SelectedIndexChanged")]
    [ParseChildren(true, "Items")]
    public class MultiSelectDropDown : LabeledInput, IPostBackDataHandler
    {
        #region Events

        /// <summary>
        /// Occurs when the posted selection differs from the selection before the post-back.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
        }

        #endregion

        #region Fields

        private ListItemCollection _items;

        /// <summary>
        /// Values set through SelectedValue before their items exist; DataBind selects them.
        /// </summary>
        private List<string> _pendingSelectedValues = new List<string>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the items of the list; in markup they are written as asp:ListItem elements.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        public ListItemCollection Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new ListItemCollection();
                    if (IsTrackingViewState)
                        ((IStateManager)_items).TrackViewState();
                }
                return _items;
            }
        }

        public object DataSource { get; set; }

        public string DataTextField
        {
            get { return Convert.ToString(ViewState["DataTextField"]); }
            set { ViewState["DataTextField"] = value; }
        }

        public string DataValueField
        {
            get { return Convert.ToString(ViewState["DataValueField"]); }
            set { ViewState["DataValueField"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the page posts back when the list closes with a changed selection.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoPostBack
        {
            get { return Convert.ToBoolean(ViewState["AutoPostBack"]); }
            set { ViewState["AutoPostBack"] = value; }
        }

        /// <summary>
        /// Gets the first selected value, or an empty string. Setting it adds the value to the
        /// selection; set before DataBind, the item is selected once it is bound.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                foreach (ListItem item in Items)
                    if (item.Selected)
                        return item.Value;
                return string.Empty;
            }
            set
            {
                ListItem item = Items.FindByValue(value);
                if (item != null)
                    item.Selected = true;
                else
                    _pendingSelectedValues.Add(value);
            }
        }

        /// <summary>
        /// Gets the selected values, in list order.
        /// </summary>
        public List<string> SelectedValues
        {
            get
            {
                List<string> values = new List<string>();
                foreach (ListItem item in Items)
                    if (item.Selected)
                        values.Add(item.Value);
                return values;
            }
        }

        /// <summary>
        /// Gets the texts of the selected items, comma-separated.
        /// </summary>
        protected string SelectedTexts
        {
            get
            {
                List<string> texts = new List<string>();
                foreach (ListItem item in Items)
                    if (item.Selected)
                        texts.Add(item.Text);
                return string.Join(", ", texts.ToArray());
            }
        }

        #endregion

        #region Data Binding

        /// <summary>
        /// Fills the items from DataSource, when one is set, and then selects the values that were
        /// set through SelectedValue before they were bound.
        /// </summary>
        public override void DataBind()
        {
            base.DataBind();

            IEnumerable data = DataSource as IEnumerable;
            if (data != null)
            {
                Items.Clear();
                foreach (object dataItem in data)
                {
                    string text = string.IsNullOrEmpty(DataTextField) ? Convert.ToString(dataItem) : Convert.ToString(DataBinder.GetPropertyValue(dataItem, DataTextField));
                    string value = string.IsNullOrEmpty(DataValueField) ? text : Convert.ToString(DataBinder.GetPropertyValue(dataItem, DataValueField));
                    Items.Add(new ListItem(text, value));
                }
            }

            List<string> pending = _pendingSelectedValues;
            _pendingSelectedValues = new List<string>();
            foreach (string value in pending)
                SelectedValue = value;
        }

        #endregion

        #region View State

        // The items and the selected indexes are kept beside the base view state; the selection is
        // kept apart because list items do not carry it in their own view state.
        protected override void TrackViewState()
        {
            base.TrackViewState();
            if (_items != null)
                ((IStateManager)_items).TrackViewState();
        }

        protected override object SaveViewState()
        {
            List<string> selected = new List<string>();
            for (int i = 0; i < Items.Count; i++)
                if (Items[i].Selected)
                    selected.Add(i.ToString());

            return new Triplet(base.SaveViewState(), ((IStateManager)Items).SaveViewState(), string.Join(",", selected.ToArray()));
        }

        protected override void LoadViewState(object savedState)
        {
            Triplet state = savedState as Triplet;
            if (state == null)
            {
                base.LoadViewState(savedState);
                return;
            }

            base.LoadViewState(state.First);
            ((IStateManager)Items).LoadViewState(state.Second);
            SetSelectedIndexes(((string)state.Third).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private void SetSelectedIndexes(string[] indexes)
        {
            foreach (ListItem item in Items)
                item.Selected = false;
            foreach (string index in indexes)
                Items[int.Parse(index)].Selected = true;
        }

        #endregion

        #region PreRender

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Only a usable list posts its checkboxes and needs the script; a disabled list or
            // one shown as a label keeps its selection.
            if (Visible && !LabelMode && Enabled)
            {
                ScriptManager.RegisterClientScriptResource(this, GetType(), "EnhancedWebControls.ClientScripts.MultiSelectBehavior.js");
                if (AutoPostBack)
                    Page.ClientScript.GetPostBackEventReference(this, string.Empty); // makes sure __doPostBack is written
                Page.RegisterRequiresPostBack(this);
            }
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
                RenderDropDown(writer);

            RenderRightContainerEnd(writer);

            RenderContainerEnd(writer);
        }

        protected void RenderRightLabel(HtmlTextWriter writer)
        {
            RenderRightLabel(writer, HttpUtility.HtmlEncode(SelectedTexts));
        }

        /// <summary>
        /// Writes the closed box with the selected texts and, hidden below it, the list of checkboxes.
        /// </summary>
        protected void RenderDropDown(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "EWC__MultiSelect");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // The box is as wide as the field, less its 2px side paddings and 1px borders.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_Box");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, Enabled ? "EWC__MultiSelectBox" : "EWC__MultiSelectBoxDisabled");
            if (FieldWidth.Value > 0)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, (FieldWidth.Value - 6).ToString() + "px");
            if (Enabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "MultiSelectToggle('" + ClientID + "','" + (AutoPostBack ? UniqueID : string.Empty) + "');");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.WriteEncodedText(SelectedTexts);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_List");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "EWC__MultiSelectList");
            if (FieldWidth.Value > 0)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, (FieldWidth.Value - 2).ToString() + "px");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < Items.Count; i++)
            {
                string id = ClientID + "_" + i.ToString();
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "EWC__MultiSelectItem");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "$" + i.ToString());
                if (Items[i].Selected)
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                if (!Enabled)
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "MultiSelectShowTexts('" + ClientID + "');");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.For, id);
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.WriteEncodedText(Items[i].Text);
                writer.RenderEndTag();

                writer.RenderEndTag();
            }
            writer.RenderEndTag();

            writer.RenderEndTag();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Takes the selection from the posted checkboxes; true when it differs from the one before.
        /// </summary>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (LabelMode || !Enabled)
                return false;

            bool changed = false;
            for (int i = 0; i < Items.Count; i++)
            {
                bool selected = postCollection[UniqueID + "$" + i.ToString()] != null;
                if (Items[i].Selected != selected)
                {
                    Items[i].Selected = selected;
                    changed = true;
                }
            }
            return changed;
        }

        public virtual void RaisePostDataChangedEvent()
        {
            OnSelectedIndexChanged(EventArgs.Empty);
        }

        #endregion
    }
}
