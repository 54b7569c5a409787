/*
 * Renders a labeled single-value input that shows either a read-only label or an inner TextBox,
 * depending on LabelMode, inside the container and left side drawn by LabeledInput.
 * CreateChildControls builds the inner TextBox. OnPreRender registers the behavior script,
 * attaches the onblur, onfocus, onkeyup and onkeydown script strings, and registers the control
 * for postback data. Render then writes the markup. On the next postback, LoadPostData compares
 * the posted value with the Text held in ViewState, counting a posted EmptyMessage as empty, and
 * RaisePostDataChangedEvent raises TextChanged. Whether the control sits in a refreshing
 * UpdatePanel is looked up once, cached, and used to reject OnKeyUp mode.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel;
using System.Text;
using AjaxControlToolkit;
using System.Collections.Specialized;

namespace EnhancedWebControlsCSharp
{
	[DefaultProperty("Text"),
	 DefaultEvent("TextChanged"),
	 ToolboxData("<{0}:EnhancedTextBox runat=server></{0}:EnhancedTextBox>"),
	 ParseChildren(true, "Text")]
	public class EnhancedTextBox : LabeledInput,IPostBackDataHandler,ITextControl
	{
		#region "Declarations"

		/// <summary>
		/// Raised only through RaisePostDataChangedEvent, which the page calls after LoadPostData
		/// returns true.
		/// </summary>
		public event EventHandler TextChanged;
		/// <summary>
		/// Null until CreateChildControls runs, so members that touch it call EnsureChildControls
		/// first.
		/// </summary>
		protected TextBox RightTextBox;
		bool _IsInUpdatePanel;
		/// <summary>
		/// Marks that _IsInUpdatePanel has been computed, so the parent walk runs at most once per
		/// control instance.
		/// </summary>
		bool _IsInUpdatePanelSet;
		string _ErrorTextBoxCssClass;
		string _ActiveTextBoxCssClass;
		string _TextBoxCssClass;
		string _EmptyTextBoxCssClass;
		string _EmptyMessage;
		int _DelayMsOnKeyUp;
		/// <summary>
		/// A new control holds 0, which is none of the named members; the code only tests for
		/// Normal and OnKeyUp, so 0 acts like Off.
		/// </summary>
		AutoPostBackModes _autoPostBackMode;

		public enum AutoPostBackModes
		{
			Off = 1,
			Normal = 2,
			OnKeyUp = 3,
		}

		#endregion "Declarations"


		#region "Event Handlers"

		/// <summary>
		/// With no subscribers nothing is raised; the sender argument is ignored and this is passed
		/// instead.
		/// </summary>
		protected virtual void OnTextChanged(object sender, EventArgs e)
		{
			if (TextChanged != null)
				TextChanged(this, e);
		}
		#endregion "Event Handlers"

		
		#region "Public Properties"

	  public string ErrorTextBoxCssClass
		{
			get { return _ErrorTextBoxCssClass; }
			set { _ErrorTextBoxCssClass = value; }
		}
		public string ActiveTextBoxCssClass
		{
			get { return _ActiveTextBoxCssClass; }
			set { _ActiveTextBoxCssClass = value; }
		}
		public string TextBoxCssClass
		{
			get { return _TextBoxCssClass; }
			set { _TextBoxCssClass = value; }
		}
		public string EmptyTextBoxCssClass
		{
			get { return _EmptyTextBoxCssClass; }
			set { _EmptyTextBoxCssClass = value; }
		}
		public string EmptyMessage
		{
			get { return _EmptyMessage; }
			set { _EmptyMessage = value; }
		}
		public int DelayMsOnKeyUp
		{
			get { return _DelayMsOnKeyUp; }
			set { _DelayMsOnKeyUp = value; }
		}

		/// <summary>
		/// The first read walks the parent chain through IsControlInAnUpdatePanel; later reads
		/// return the cached result even if the control has moved.
		/// </summary>
		public bool IsInUpdatePanel
		{
			get
			{
				if (_IsInUpdatePanelSet == false)
				{
					_IsInUpdatePanel = IsControlInAnUpdatePanel();
					_IsInUpdatePanelSet = true;
				}
				return  _IsInUpdatePanel;
			}
		 }

		/// <summary>
		/// When Normal the text box posts back on change.
		/// When OnKeyUp the text box does not post back on change; a client script raises the postback
		/// after DelayMsOnKeyUp milliseconds of typing.
		/// Otherwise no postback is raised.
		/// </summary>
		public AutoPostBackModes AutoPostBackMode
		{
			get { return _autoPostBackMode; }
			set { _autoPostBackMode = value; }
		}

		
		#endregion "Public Properties"

		
		#region "Private Methods"

		/// <summary>
		/// A panel whose children are triggers always counts; otherwise only an
		/// AsyncPostBackTrigger whose ControlID equals this control's ID matches, and other trigger
		/// types are skipped.
		/// </summary>
		protected bool IsTrigger(UpdatePanel upanel)
		{
			if (upanel.ChildrenAsTriggers)
				return true;

			foreach (UpdatePanelTrigger trigger in upanel.Triggers)
			{
				if (trigger is AsyncPostBackTrigger)
					if (((AsyncPostBackTrigger)trigger).ControlID == ID)
						return true;
			}

			return false;

		}


		#endregion "Private Methods"

		
		#region "Public Properties"

		//Must overide TextBox inherited properties for a text control
		[Category("Appearance"),
		Localizable(true),
		DefaultValue(false)]
		public bool PhoneMode
		{
			// An unset entry is null, which Convert.ToBoolean turns into false.
			get { return System.Convert.ToBoolean(ViewState["phoneMode"]); }
			set { ViewState["phoneMode"] = value; }
		}	
	 
		[Category("Appearance")] 
		public Unit TextAreaHeight
		{
			get { return (Unit)ViewState["TextAreaHeight"]; }
			set { ViewState["TextAreaHeight"] = value; }
		}
			
		/// <summary>
		/// The setter copies the tooltip onto the inner TextBox as well, so both rendered elements
		/// carry it.
		/// </summary>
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
				RightTextBox.ToolTip = value;
			}
		}
		
		public AutoCompleteType AutoCompleteType
		{
			get
			{
				EnsureChildControls();
				return RightTextBox.AutoCompleteType;
			}
			set
			{
				EnsureChildControls();
				RightTextBox.AutoCompleteType = value;
			}
		}
		
		[Category("Appearance"),
	 	Bindable(true), DefaultValue("")]
		[Localizable(true)]
		public string Text
		{
			// Kept in ViewState so the value survives postbacks; it is null until something sets
			// it.
			get { return (string)ViewState["Text"]; }
			set { ViewState["Text"] = value; }
		}

		public TextBoxMode TextMode
		{
			get
			{
				EnsureChildControls();
				return RightTextBox.TextMode;
			}
			set
			{
				EnsureChildControls();
				RightTextBox.TextMode = value;
			}
		}
		
		public string TextBoxClientID
		{
			get
			{
				EnsureChildControls();
				return RightTextBox.ClientID;
			}
		}

  		public string TextBoxUniqueID
		{
			get
			{
				EnsureChildControls();
				return RightTextBox.UniqueID;
			}
		}

		public System.Web.UI.AttributeCollection TextBoxAttributes
		{
			get
			{
				EnsureChildControls();
				return RightTextBox.Attributes;
			}
		}

		
		#endregion "Public Methods"


		#region "EnhancedTextBox Methods"
		
		/// <summary>
		/// TextAreaHeight goes into ViewState here, so it has a value before any markup sets it;
		/// the four class names are the default stylesheet classes.
		/// </summary>
		public EnhancedTextBox()
			: base()
		{
			DelayMsOnKeyUp = 300;
			TextAreaHeight = new Unit(100, UnitType.Pixel);
			EmptyTextBoxCssClass = "EWC_Default_EmptyTextBoxCssClass";
			TextBoxCssClass = "EWC_Default_TextBoxCssClass";
			ActiveTextBoxCssClass = "EWC_Default_ActiveTextBoxCssClass";
			ErrorTextBoxCssClass = "EWC_Default_ErrorTextBoxCssClass";
		}
		
		protected override void CreateChildControls()
		{
			// Clearing first keeps a repeated call from adding a second inner TextBox.
			Controls.Clear();
			base.CreateChildControls();

			//Right Text Box
			RightTextBox = new TextBox();
			// A fixed ID keeps UniqueID the same across requests, which LoadPostData relies on to
			// find the posted value.
			RightTextBox.ID = "RightTextBox";
			Controls.Add(RightTextBox);
		}
		
		protected override void OnPreRender(EventArgs e)
		{
			EnsureChildControls();
			base.OnPreRender(e);

			// Label mode gets neither scripts nor postback registration; a disabled but editable
			// control gets no scripts but is still registered.
			if (Visible && LabelMode == false)
			{
				//Enabled="True" locked according to http://msdn2.microsoft.com/en-us/library/da10t4x1(VS.80).aspx
				if (Enabled)
				{
					Page.ClientScript.RegisterClientScriptResource(GetType(), "EnhancedWebControlsCSharp.ClientScripts.TextBoxBehavior.js");
					SetTextBoxClientScripts();
				}
				// Makes the page call LoadPostData on the next postback even if no posted key
				// matches this control's own UniqueID.
				Page.RegisterRequiresPostBack(this);
			}
		}
		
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
				RenderRightTextBox(writer, 0);

			RenderRightContainerEnd(writer);
			RenderContainerEnd(writer);
		}

		protected void RenderRightLabel(HtmlTextWriter writer)
		{
			// Center uses auto margins, while Right and the default case float the label to that
			// side.
			switch (FieldAlign)
			{
				case FieldAlignment.Center:
					RightLabel.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
					RightLabel.Style.Add("margin-right", "auto");
					RightLabel.Style.Add("margin-left", "auto");
					break;
				case FieldAlignment.Right:
					RightLabel.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
					RightLabel.Style.Add("float", "right");
					break;
				default:
					RightLabel.Style.Add(HtmlTextWriterStyle.TextAlign, "left");
					RightLabel.Style.Add("float", "left");
					break;
			}
			// Encoding makes markup characters in Text show literally instead of being parsed as
			// HTML.
			RightLabel.Text = HttpUtility.HtmlEncode(Text);
			RightLabel.CssClass = LabelModeCssClass;
	
			RightLabel.RenderControl(writer);		
		}


		/// <summary>
		/// Callers pass extra pixels to subtract from the width, for example to leave room beside
		/// the box.
		/// </summary>
		protected void RenderRightTextBox(HtmlTextWriter writer, int shrinkWidthBy)
		{
			//shrinkWidthBy is used by EnhancedCalendar to make room for the icon as well
			switch (FieldAlign)
			{
				case FieldAlignment.Center:
					RightTextBox.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
					break;
				case FieldAlignment.Right:
					RightTextBox.Style.Add(HtmlTextWriterStyle.TextAlign, "right");
					break;
				default:
					RightTextBox.Style.Add(HtmlTextWriterStyle.TextAlign, "left");
					break;
			}			
			
			// In ErrorMode the error class replaces the normal class; an empty result leaves
			// CssClass unchanged.
			if (!string.IsNullOrEmpty(GetInactiveTextBoxClass()))
				RightTextBox.CssClass = GetInactiveTextBoxClass();

    	// With no Text, the EmptyMessage is shown as the value and styled with the empty class,
    	// which falls back to TextBoxCssClass when EmptyTextBoxCssClass is empty.
    	if (string.IsNullOrEmpty(Text) && string.IsNullOrEmpty(EmptyMessage) == false)
	    {
       RightTextBox.Text = EmptyMessage;
    		if (!string.IsNullOrEmpty(GetEmptyTextBoxClass()))
  	      RightTextBox.CssClass = GetEmptyTextBoxClass();
			}
	  	else
		  	RightTextBox.Text = Text;


			RightTextBox.Style["padding-left"]= "2px";
			RightTextBox.Style["padding-right"] = "2px";
			RightTextBox.Style["border-width"] = "1px";
			RightTextBox.Style["border-style"]= "solid";
			if (TextMode == TextBoxMode.MultiLine)
				RightTextBox.Style["height"] = Convert.ToString(TextAreaHeight);
			// Six pixels go to the 2px paddings and 1px borders on each side; FieldWidth.Value 200
			// with shrinkWidthBy 20 gives "174px". The number is written with px whatever unit
			// FieldWidth carries.
			RightTextBox.Style["width"] = Convert.ToString(FieldWidth.Value - (6 + shrinkWidthBy)) + "px";

			// Only Normal uses the TextBox's own AutoPostBack; OnKeyUp posts back through the
			// keyup script instead.
			if (AutoPostBackMode == AutoPostBackModes.Normal)
				RightTextBox.AutoPostBack = true;
			else
				RightTextBox.AutoPostBack = false;


			RightTextBox.RenderControl(writer);
		}

		
		#endregion "EnhancedTextBox Methods"
		
		
		#region "IPostBackDataHandler"

		/// <summary>
		/// Example: Text null and posted "" both become empty, so it returns false and no event
		/// fires; Text "abc" with posted "abd" stores "abd" and returns true.
		/// </summary>
		public virtual bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
		{
	
			string currentText = Text;

			string postDataText;
			if (LabelMode)
				postDataText = postCollection[RightLabel.UniqueID];
			else
			{
				postDataText = postCollection[RightTextBox.UniqueID];
				// A posted value equal to EmptyMessage is the placeholder, so it is treated as
				// empty; a user who types that exact text also ends up with an empty Text.
				if (string.IsNullOrEmpty(EmptyMessage) == false)
					if (postDataText == EmptyMessage)
						postDataText = null;
			}

			if (string.IsNullOrEmpty(currentText))
				currentText = string.Empty;

			if (string.IsNullOrEmpty(postDataText))
				postDataText = string.Empty;

			// The comparison is ordinal and case-sensitive, so "abc" to "ABC" counts as a change.
			if (currentText != postDataText)
			{
				Text = postDataText;
				return true;
			}
			else
				return false;
		}

		public virtual void RaisePostDataChangedEvent()
		{
		 	OnTextChanged(this, new EventArgs());
		}


		
		#endregion "Public Methods"

		
		#region "Private Methods"

		/// <summary>
		/// Walks up the parents until it reaches the Page; an UpdatePanel in Always mode counts at
		/// once, a Conditional one only if IsTrigger accepts this control.
		/// </summary>
		protected bool IsControlInAnUpdatePanel()
		{
			//Checking for an update panel is slow, the update panel state is cached to improve performance.
			Control control = this.Parent;
			while (!(control is Page))
			{
				if (control is UpdatePanel)
				{
					if (((UpdatePanel)control).UpdateMode == UpdatePanelUpdateMode.Conditional)
					{
						if (IsTrigger((UpdatePanel)control))
							return true;
					}
					else
						return true;
				}
				control = control.Parent;
			}
			return false;
		}

		
		#endregion "Public Methods"

		
		#region "Private Methods"

		protected string GetEmptyTextBoxClass()
		{
			if (string.IsNullOrEmpty(EmptyTextBoxCssClass))
				return TextBoxCssClass;
			else
				return EmptyTextBoxCssClass;
		}


		/// <summary>
		/// The class used when the box does not have focus.
		/// </summary>
		protected string GetInactiveTextBoxClass()
		{
			if (ErrorMode)
				return ErrorTextBoxCssClass;
			else
				return TextBoxCssClass;
		}

		protected string GetActiveTextBoxClass()
		{
			return ActiveTextBoxCssClass;
		}

		#endregion "Private Methods"

		
		#region "RenderTextBoxBehaviorScripts"

		/// <summary>
		/// ChangeField is added only when all four label and text box classes are non-empty;
		/// EmptyMessage is inserted as-is between double quotes.
		/// </summary>
		protected string GetOnBlurClientScript()
		{
			StringBuilder clientScripts = new StringBuilder();

			if (!string.IsNullOrEmpty(GetActiveLabelClass()) && !string.IsNullOrEmpty(GetInactiveLabelClass())
			&& !string.IsNullOrEmpty(GetActiveTextBoxClass()) && !string.IsNullOrEmpty(GetInactiveTextBoxClass()))
				clientScripts.Append("ChangeField(this,'" + GetInactiveTextBoxClass() + "','" + LeftLabel.ClientID + "','" + GetInactiveLabelClass() + "');");

			if (PhoneMode)
				clientScripts.Append("BlurPhone(this);");

			if (!string.IsNullOrEmpty(EmptyMessage))
				clientScripts.Append("ShowEmptyMessage(this,\"" + EmptyMessage + "\",\"" + GetEmptyTextBoxClass() + "\");");

			return clientScripts.ToString();
		}

	 	/// <summary>
	 	/// Mirrors the blur script, switching to the active classes and hiding the placeholder on
	 	/// focus.
	 	/// </summary>
	 	protected string GetOnFocusClientScript()
		{	
			StringBuilder clientScripts = new StringBuilder();

			if (!string.IsNullOrEmpty(GetActiveLabelClass()) && !string.IsNullOrEmpty(GetInactiveLabelClass())
			&& !string.IsNullOrEmpty(GetActiveTextBoxClass()) && !string.IsNullOrEmpty(GetInactiveTextBoxClass()))
				clientScripts.Append("ChangeField(this,'" + GetActiveTextBoxClass() + "','" + LeftLabel.ClientID + "','" + GetActiveLabelClass() + "');");
				
			if (!string.IsNullOrEmpty(EmptyMessage))
				clientScripts.Append("HideEmptyMessage(this,\"" + EmptyMessage + "\",\"" + GetActiveTextBoxClass() + "\");");
	
			return clientScripts.ToString();
		}
		
	 	protected string GetOnKeyDownClientScript()
		{
			StringBuilder clientScripts = new StringBuilder();
	
			// The script returns FormatPhone's result, so that function decides whether the key
			// press goes through.
			if (PhoneMode)
				clientScripts.Append("return FormatPhone(this,event);");
			return clientScripts.ToString();
		}

	 	/// <summary>
	 	/// The function name and its arguments are appended separately; with DelayMsOnKeyUp 300 and
	 	/// no EmptyMessage the result is "RaiseOnKeyUpEvent(this,null,300);".
	 	/// </summary>
	 	protected string GetOnKeyUpClientScript()
		{
			StringBuilder clientScripts = new StringBuilder();

			if (AutoPostBackMode == AutoPostBackModes.OnKeyUp)
			{
				//EnhancedTextBox AutoPostBackMode "OnKeyUp" cannot be used in an update panel that will refresh
				if (!IsInUpdatePanel)
					clientScripts.Append("RaiseOnKeyUpEvent");
				else
					throw new NotSupportedException("You cannot use the OnKeyUp AutoPostBackMode if the EnhancedTextBox is inside an UpdatePanel that will be refreshed on the AutoPostBack event. " +
												"If the EnhancedTextBox must be in an UpdatePanel use a seperate UpdatePanel for the EnhancedTextBox with the settings " +
												"UpdateMode = Conditional and ChildrenAsTriggers = False. This will eliminate the refresh when the AutoPostBack event is fired.");

				if (string.IsNullOrEmpty(EmptyMessage))
					clientScripts.Append("(this,null," + DelayMsOnKeyUp.ToString() + ");");
				else
					clientScripts.Append("(this,\"" + EmptyMessage + "\"," + DelayMsOnKeyUp.ToString() + ");");
			}
			return clientScripts.ToString();
		}

		/// <summary>
		/// Runs during pre-render on each request; an empty script string leaves its attribute off
		/// the inner TextBox.
		/// </summary>
		protected void SetTextBoxClientScripts()
		{
			string blurScripts = GetOnBlurClientScript();
			string focusScripts = GetOnFocusClientScript();
			string KeyUpScripts =  GetOnKeyUpClientScript();
			string KeyDownScripts =  GetOnKeyDownClientScript();


			if (string.IsNullOrEmpty(blurScripts) == false)
				RightTextBox.Attributes.Add("onblur", blurScripts);

			if (string.IsNullOrEmpty(focusScripts) == false)
				RightTextBox.Attributes.Add("onfocus", focusScripts);

			if (string.IsNullOrEmpty(KeyUpScripts) == false)
				RightTextBox.Attributes.Add("onkeyup", KeyUpScripts);

			if (string.IsNullOrEmpty(KeyDownScripts) == false)
				RightTextBox.Attributes.Add("onkeydown", KeyDownScripts);
		}
    
		#endregion
	}
}
