/*
 * Wraps an ASP.NET TextBox in the LabeledInput layout and keeps its own Text in view state,
 * copying it into the inner box only at render time. During PreRender it registers an embedded
 * script and builds onfocus, onblur, onkeyup and onkeydown handlers from the error, phone,
 * empty-message and auto-postback settings. It also registers itself so that LoadPostData runs on
 * the next postback. LoadPostData reads the inner box's posted field, turns a posted empty-message
 * text back into an empty string and reports whether Text changed, which ASP.NET follows with
 * RaisePostDataChangedEvent and so TextChanged. In LabelMode the HTML-encoded Text is rendered as
 * a read-only label instead of the box.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EnhancedWebControls
{
    [DefaultEvent("TextChanged")]
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:EnhancedTextBox runat=server></{0}:EnhancedTextBox>")]
    [ParseChildren(true, "Text")]
    public class EnhancedTextBox : LabeledInput, IPostBackDataHandler, ITextControl
    {
		#region Constructor

        /// <summary>
        /// Defaults are a 300 ms key-up delay and the library's default text-area height.
        /// DelayMsOnKeyUp is a plain field, so the constructor sets it again on every request
        /// instead of carrying it in view state.
        /// </summary>
        public EnhancedTextBox()
		{
			DelayMsOnKeyUp = 300;
            TextAreaHeight = new Unit(LabeledInputDefaultStyles.DefaultTextAreaHeight, UnitType.Pixel);
		}

		#endregion

		#region Events

        public event EventHandler TextChanged;
        /// <summary>
        /// Raises TextChanged with this control as sender, whatever sender is passed in.
        /// RaisePostDataChangedEvent is the caller here.
        /// </summary>
        protected virtual void OnTextChanged(object sender, EventArgs e)
        {
            if (this.TextChanged != null)
                this.TextChanged(this, e);
        }

		#endregion

		#region Public Properties

        /// <summary>
        /// Convert.ToString turns an unset view-state entry into an empty string. Every check below
        /// therefore uses IsNullOrEmpty, and an unset message turns the empty-message behaviour off
        /// everywhere.
        /// </summary>
        public string EmptyMessage
        {
            get
            {
                return Convert.ToString(ViewState["EmptyMessage"]);
            }
            set
            {
                ViewState["EmptyMessage"] = value;
            }
        }

        private int _delayMsOnKeyUp;
        /// <summary>
        /// Passed as the third argument to RaiseOnKeyUpEvent in the key-up script, and read only
        /// when AutoPostBackMode is OnKeyUp.
        /// </summary>
        public int DelayMsOnKeyUp
        {
            get
            {
                return _delayMsOnKeyUp;
            }
            set
            {
                _delayMsOnKeyUp = value;
            }
        }

        /// <summary>
        /// Cache for IsInUpdatePanel, so the parent walk runs at most once per control instance.
        /// The second flag tells an unset false apart from a computed false.
        /// </summary>
        private bool _isInUpdatePanel;
        private bool _isInUpdatePanelSet;
        public bool IsInUpdatePanel
        {
            get
            {
                if (!_isInUpdatePanelSet)
                {
                    _isInUpdatePanel = IsControlInAnUpdatePanel();
                    _isInUpdatePanelSet = true;
                }
                return _isInUpdatePanel;
            }
        }

        public enum AutoPostBackModes
        {
            Off = 1,
            Normal = 2,
            OnKeyUp = 3
        }

        /// <summary>
        /// The enum starts at 1, so a fresh field holds 0, which is no member. Every check compares
        /// against Normal or OnKeyUp, so 0 behaves like Off.
        /// </summary>
        private AutoPostBackModes _autoPostBackMode;
        public AutoPostBackModes AutoPostBackMode
        {
            get
            {
                return _autoPostBackMode;
            }
            set
            {
                _autoPostBackMode = value;
            }
        }

        /// <summary>
        /// Says whether a postback from this control refreshes the given panel. When
        /// ChildrenAsTriggers is set every child counts. Otherwise only an AsyncPostBackTrigger
        /// whose ControlID equals this control's ID, not its ClientID, counts, and other trigger
        /// types are ignored.
        /// </summary>
        protected bool IsTrigger(UpdatePanel upanel)
        {
            if (upanel.ChildrenAsTriggers)
                return true;
            else
            {
                foreach (UpdatePanelTrigger trigger in upanel.Triggers)
                {
                    if (trigger is AsyncPostBackTrigger)
                        if (((AsyncPostBackTrigger)trigger).ControlID == this.ID)
                            return true;
                }
                return false;
            }
        }

		#region Local properties

        [Localizable(true)]
		[Category("Appearance")]
        [DefaultValue(false)]
        public bool PhoneMode
		{
            // An unset entry reads as false through Convert.ToBoolean.
            get { return Convert.ToBoolean(ViewState["phoneMode"]); }
            set { ViewState["phoneMode"] = value; }
        }

        [Category("Appearance")]
        public Unit TextAreaHeight
        {
            // Applied only when TextMode is MultiLine. The constructor stores a value, so the cast
            // always finds one.
            get { return (Unit)ViewState["TextAreaHeight"]; }
            set { ViewState["TextAreaHeight"] = value; }
        }

		#endregion

        #endregion

		#region Overriden Properties

		#region ToolTip | DefaultValue("")

		/// <summary>
		/// Gets or sets the tooltip preview of the Web server control.
		/// </summary>
		/// <remarks>
		/// This function calls EnsureChildControls() first. 
		/// </remarks>
        public override string ToolTip
		{
			// base.ToolTip is LabeledInput's override, which puts the text on both labels. The
			// inner box gets it too, so the field shows the same tooltip.
			get
			{
				EnsureChildControls();
                return base.ToolTip; 
			}
			set
			{
				EnsureChildControls();
                base.ToolTip = value;
                _rightTextBox.ToolTip = value;
            }
        }

        #endregion

		#region AutoCompleteType | DefaultValue(AutoCompleteType.None)

        /// <summary>
		/// Gets or sets a value that specifies how a TextBox Web server control can provide autocomplete functionality.
		/// </summary>
		/// <remarks>
		/// This function calls EnsureChildControls() first.
		/// </remarks>
        public System.Web.UI.WebControls.AutoCompleteType AutoCompleteType
        {
            get
            {
                EnsureChildControls();
                return _rightTextBox.AutoCompleteType;
            }
            set
            {
                EnsureChildControls();
                _rightTextBox.AutoCompleteType = value;
            }
        }
        #endregion

        #region Text | DefaultValue("")

		/// <summary>
		/// Gets or sets the text of the control.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("")]
		[Localizable(true)]
		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		[Bindable(true)]
		public string Text
		{
			// Kept in this control's view state, not in the inner TextBox, and null until set.
			// RenderRightTextBox copies it into the box on each render.
			get { return (string)ViewState["Text"]; }
			set { ViewState["Text"] = value; }
		}
		#endregion

        #region TextMode | DefaultValue(TextBoxMode.SingleLine)

        /// <summary>
        /// Gets or sets the behavior mode of the text box.
        /// </summary>
        /// <remarks>
        /// This function calls EnsureChildControls() first.
        /// </remarks>
        public TextBoxMode TextMode
        {
            // Delegated to the inner TextBox. RenderRightTextBox reads it to decide whether
            // TextAreaHeight applies.
            get
            {
                EnsureChildControls();
                return _rightTextBox.TextMode;
            }
            set
            {
                EnsureChildControls();
                _rightTextBox.TextMode = value;
            }
        }

        #endregion

        #endregion

		#region Sub-Control Properties

        protected TextBox _rightTextBox;
        public TextBox RightTextBox
        {
            get { EnsureChildControls(); return _rightTextBox; }
        }

		#endregion

		#region Overriden Methods
		
		#region CreateChildControls

        protected override void CreateChildControls()
        {
            // Clears first so that a repeated call does not leave the previous children behind.
            // The base adds the left and right labels, then the text box is added and the left
            // label is pointed at it.
            this.Controls.Clear();
            base.CreateChildControls();

            _rightTextBox = new TextBox();
            _rightTextBox.ID = "RightTextBox";
            Controls.Add(_rightTextBox);

            _leftLabel.AssociatedControlID = _rightTextBox.ID;
        }

		#endregion

		#region PreRender

		/// <summary>
		/// Raises the PreRender event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		/// <remarks>
		/// This function calls EnsureChildControls() first. 
		/// </remarks>
		protected override void OnPreRender(EventArgs e)
		{
			// Children must exist before base.OnPreRender runs and before the script builders
			// touch _rightTextBox and _leftLabel.
			EnsureChildControls();

            base.OnPreRender(e);

			// add client-side scripts etc
			if (Visible && !LabelMode)
			{
                if (this.Enabled)
                {
                    // Registers the embedded script that the built handlers call, such as
                    // ChangeField, ShowEmptyMessage and RaiseOnKeyUpEvent. It is skipped when the
                    // control is disabled, since no handlers are attached then.
                    ScriptManager.RegisterClientScriptResource(this, GetType(), "EnhancedWebControls.ClientScripts.TextBoxBehavior.js");
                    SetTextBoxClientScripts();
                }

                // The posted field is named by the inner box's UniqueID, not by this control's, so
                // ASP.NET would not route it here on its own. This registration makes ASP.NET call
                // LoadPostData on the next postback, and it happens even when the control is
                // disabled.
                Page.RegisterRequiresPostBack(this);
			}
		}
		#endregion

		#region Render

		/// <summary>
		/// Renders the control to the specified HTML writer.
		/// </summary>
		/// <param name="writer">An HtmlTextWriter that represents the output stream to render HTML content on the client.</param>
		/// <remarks>
		/// This function calls EnsureChildControls() first.
		/// </remarks>
		protected override void Render(HtmlTextWriter writer)
		{
			EnsureChildControls();

            RenderDesignTimeStyles(writer);

            RenderContainerBegin(writer, true);

            RenderLeftSide(writer);
            RenderRightContainerBegin(writer);

            // The order matters: the container, the left side and the right container open tags
            // that the two End calls then close in reverse order.
            if (LabelMode)
                RenderRightLabel(writer);
            else
                RenderRightTextBox(writer, 0);
            
            RenderRightContainerEnd(writer);

            RenderContainerEnd(writer);
        }

        protected void RenderRightLabel(HtmlTextWriter writer)
        {
            // Text is HTML-encoded because RenderRightLabel puts it into a Label, which writes its
            // text as markup.
            RenderRightLabel(writer, HttpUtility.HtmlEncode(Text));
        }

        protected void RenderRightTextBox(HtmlTextWriter writer, int shrinkWidthBy)
        {
            // Any FieldAlign value outside the three named members is treated as left.
            switch (FieldAlign)
            {
                case FieldAlignment.Center:
                    _rightTextBox.Style.Add("text-align", "center");
                    break;
                case FieldAlignment.Right:
                    _rightTextBox.Style.Add("text-align", "right");
                    break;
                case FieldAlignment.Left:
                default:
                    _rightTextBox.Style.Add("text-align", "left");
                    break;
            }

            // When Text is empty, EmptyMessage is shown as the box's actual value with an "empty"
            // CSS class. LoadPostData turns that text back into empty if it is posted unchanged.
            if (String.IsNullOrEmpty(Text) && !String.IsNullOrEmpty(EmptyMessage))
            {
                _rightTextBox.Text = EmptyMessage;
                if (ErrorMode)
                    _rightTextBox.CssClass = "EWC__EmptyErrorTextBox";
                else
                    _rightTextBox.CssClass = "EWC__EmptyTextBox";
            }
            else
            {
                _rightTextBox.Text = Text;
                if (ErrorMode)
                    _rightTextBox.CssClass = "EWC__ErrorTextBox";
                else
                    _rightTextBox.CssClass = "EWC__TextBox";
            }
            // A 2px padding on each side plus a 1px border on each side add 6px to the box's
            // width, which the width calculation below takes off.
            _rightTextBox.Style["padding-left"] = "2px";
            _rightTextBox.Style["padding-right"] = "2px";
            _rightTextBox.Style["border-width"] = "1px";
            _rightTextBox.Style["border-style"] = "solid";
            if (TextMode == TextBoxMode.MultiLine)
                _rightTextBox.Style["height"] = TextAreaHeight.ToString();
            // The width is FieldWidth's number minus 6 and minus shrinkWidthBy, always written in
            // pixels whatever FieldWidth's unit is. For example, a 200px field with shrinkWidthBy
            // 0 gives 194px, so the box with its padding and border fills the field.
            _rightTextBox.Style["width"] = (this.FieldWidth.Value - (6+shrinkWidthBy)).ToString()+"px";

            // Only Normal uses the TextBox's own change postback. OnKeyUp posts back through the
            // key-up script instead, and Off uses neither.
            if (AutoPostBackMode == AutoPostBackModes.Normal)
                _rightTextBox.AutoPostBack = true;
            else
                _rightTextBox.AutoPostBack = false;

            _rightTextBox.RenderControl(writer);
        }

        #endregion

        #endregion

		#region Event Handling

        #region Load Post Data

        /// <summary>
        /// Loads the posted data, if any, and signals to ASP.NET if the post data changed the state of the object.
        /// </summary>
        /// <returns>true to raise the postDataChanged event; otherwise, false.</returns>
        /// <param name="postDataKey">The key identifier for the control.</param>
        /// <param name="postCollection">The collection of all incoming name values.</param>
        /// <remarks>
        /// This function is specified by the IPostBackDataHandler class.
        /// </remarks>
        public virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // Example: Text was null and the box posts the unchanged empty-message text, so Text
            // becomes null. Both sides are then normalized to empty, the method returns false, and
            // TextChanged is not raised.
            string oldText = this.Text;
            // In label mode the value is looked up under the right label's UniqueID instead of the
            // box's.
            if (this.LabelMode)
                this.Text = postCollection[_rightLabel.UniqueID];
            else
            {
                this.Text = postCollection[_rightTextBox.UniqueID];
                // A posted value equal to EmptyMessage is the placeholder left in the box, so it
                // counts as empty. A user who types exactly that text is treated the same way.
                if (!String.IsNullOrEmpty(this.EmptyMessage))
                    if (this.Text == this.EmptyMessage)
                    {
                        this.Text = null;
                    }                
            }

            // Null and empty are made equal on both sides before comparing, so a change from null
            // to empty is not reported. Text itself ends as an empty string, never null.
            if (String.IsNullOrEmpty(oldText))
                oldText = String.Empty;
            if (String.IsNullOrEmpty(this.Text))
                this.Text = String.Empty;

            // Returning true makes ASP.NET call RaisePostDataChangedEvent later in the request,
            // which raises TextChanged.
            if (oldText != this.Text)
                return true;
            else
                return false;
        }

        #endregion

        #region Raise Post Data Change

        /// <summary>
        /// Raises the postDataChanged.
        /// </summary>
        /// <remarks>
        /// This function is specified by the IPostBackDataHandler class.
        /// </remarks>
        public virtual void RaisePostDataChangedEvent()
        {
            OnTextChanged(this, new EventArgs());
        }

        #endregion

        #endregion

        protected bool IsControlInAnUpdatePanel() // needed to add safeguards to prevent the OnKeyUp event because it could then be trigged by the UpdatePanel which traps the event
        {
            Control parent = this.Parent;
            // Walks up the parents until it reaches the Page. A Conditional panel counts only if
            // this control triggers it, while any other update mode counts at once. The first
            // panel that counts ends the walk.
            while (!(parent is Page))
            {
                if (parent is UpdatePanel)
                {
                    if (((UpdatePanel)parent).UpdateMode == UpdatePanelUpdateMode.Conditional)
                    {
                        if (IsTrigger((UpdatePanel)parent))
                            return true;
                    }
                    else
                        return true;
                }
                parent = parent.Parent;
            }
            return false;
        }

        /// <summary>
        /// A null or empty overrideFieldId targets the element the handler sits on, written as
        /// "this"; otherwise the element with that id is targeted. The styles follow ErrorMode as
        /// it stands when the script is built, during PreRender.
        /// </summary>
        protected string GetOnBlurClientScript(string overrideFieldId)
        {
            if (string.IsNullOrEmpty(overrideFieldId))
                overrideFieldId = "this";
            else
                overrideFieldId = "document.getElementById('" + overrideFieldId + "')";
            StringBuilder script = new StringBuilder();

            string fieldStyle = "EWC__TextBox";
            string labelStyle = "EWC__Label";
            string emptyStyle = "EWC__EmptyTextBox";
            if (ErrorMode)
            {
                fieldStyle = "EWC__ErrorTextBox";
                labelStyle = "EWC__ErrorLabel";
                emptyStyle = "EWC__EmptyErrorTextBox";
            }

            // ChangeField always comes first, so the result is never empty. The phone and
            // empty-message calls are appended only when those features are on, and the message
            // goes through EncodeJsString before it is placed in the script.
            script.Append(@"ChangeField(" + overrideFieldId + @",""" + fieldStyle + @""",""" + _leftLabel.ClientID + @""",""" + labelStyle + @""");");
            if (this.PhoneMode)
                script.Append(@"BlurPhone(" + overrideFieldId + ");");
            if (!String.IsNullOrEmpty(this.EmptyMessage))
                script.Append(@"ShowEmptyMessage(" + overrideFieldId + "," + WebControlUtilities.EncodeJsString(this.EmptyMessage) + @",""" + emptyStyle + @""");");

            return script.ToString();
        }

        /// <summary>
        /// The focus counterpart of the blur script: it switches the box and the left label to the
        /// active classes. When a message is set, it also calls HideEmptyMessage with it.
        /// </summary>
        protected string GetOnFocusClientScript(string overrideFieldId)
        {
            if (string.IsNullOrEmpty(overrideFieldId))
                overrideFieldId = "this";
            else
                overrideFieldId = "document.getElementById(\"" + overrideFieldId + "\")";

            StringBuilder script = new StringBuilder();
            script.Append(@"ChangeField(" + overrideFieldId + @",""EWC__ActiveTextBox"",""" + _leftLabel.ClientID + @""",""EWC__ActiveLabel"");");
            if (!String.IsNullOrEmpty(this.EmptyMessage))
                script.Append(@"HideEmptyMessage(" + overrideFieldId + "," + WebControlUtilities.EncodeJsString(this.EmptyMessage) + @",""EWC__ActiveTextBox"");");
            return script.ToString();
        }

        protected string GetOnKeyDownClientScript()
        {
            StringBuilder script = new StringBuilder();

            // Returning FormatPhone's result lets the handler cancel the key press. Without
            // PhoneMode the result is empty and no onkeydown attribute is added.
            if (this.PhoneMode)
                script.Append(@"return FormatPhone(this,event);");
 
            return script.ToString();
        }

        protected string GetOnKeyUpClientScript()
        {
            StringBuilder script = new StringBuilder();
            if (this.AutoPostBackMode == AutoPostBackModes.OnKeyUp)
            {
                // This check runs during PreRender, so an OnKeyUp box inside a panel that this
                // control refreshes fails the request there with NotSupportedException.
                if (!IsInUpdatePanel)
                    script.Append(@"RaiseOnKeyUpEvent");
                else
                    throw new NotSupportedException("You cannot use the OnKeyUp AutoPostBackMode if the EnhancedTextBox is inside an UpdatePanel that will be refreshed on the AutoPostBack event. If the EnhancedTextBox must be in an UpdatePanel use a seperate UpdatePanel for the EnhancedTextBox with the settings UpdateMode = Conditional and ChildrenAsTriggers = False. This will eliminate the refresh when the AutoPostBack event is fired.");

                // Finishes the call begun above. With a 300 ms delay and no message it reads
                // RaiseOnKeyUpEvent(this,null,300); otherwise the encoded message takes the place
                // of null.
                if (string.IsNullOrEmpty(EmptyMessage))
                    script.Append("(this,null," + DelayMsOnKeyUp.ToString() + ");");
                else
                    script.Append(@"(this," + WebControlUtilities.EncodeJsString(EmptyMessage) + @"," + DelayMsOnKeyUp.ToString() + @");");

            }

            return script.ToString();
        }

        protected void SetTextBoxClientScripts()
        {
            string onBlur = GetOnBlurClientScript(null);
            string onFocus = GetOnFocusClientScript(null);
            string onKeyUp = GetOnKeyUpClientScript();
            string onKeyDown = GetOnKeyDownClientScript();

            // Only non-empty scripts become attributes. Onblur and onfocus always have one,
            // onkeyup only in OnKeyUp mode and onkeydown only in PhoneMode.
            if (!string.IsNullOrEmpty(onBlur))
                _rightTextBox.Attributes.Add("onblur", onBlur);
            if (!string.IsNullOrEmpty(onFocus))
                _rightTextBox.Attributes.Add("onfocus", onFocus);
            if (!string.IsNullOrEmpty(onKeyUp))
                _rightTextBox.Attributes.Add("onkeyup", onKeyUp);
            if (!string.IsNullOrEmpty(onKeyDown))
                _rightTextBox.Attributes.Add("onkeydown", onKeyDown);
        }

    }
}
