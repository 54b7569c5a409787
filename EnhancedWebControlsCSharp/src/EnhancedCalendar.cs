/*
 * Extends the inherited text box control with a date picker. After the inherited children are
 * rebuilt, a link button and an AJAX Control Toolkit CalendarExtender are added; the extender is
 * bound to the right-hand text box and opened by the button. The calendar properties read and
 * write straight through to those children, so each first calls EnsureChildControls. Pre-render
 * attaches the label focus scripts to the button. Render then lays out the text box and the button
 * as two left-floated divs, or calls the right-label renderer in label mode.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;

namespace EnhancedWebControlsCSharp
{
	[ToolboxData("<{0}:EnhancedCalendar runat=server></{0}:EnhancedCalendar>"),
	 DefaultEvent("TextChanged"),
	 DefaultProperty("Text")]
	public class EnhancedCalendar : EnhancedTextBox
	{
		protected CalendarExtender CalendarPicker;
		protected LinkButton CalendarButton;
		private Unit _calendarButtonWidth;
		

		#region "Public Properties"

		/// <summary>
		/// Defines the CssClass to be used when rendering the CalendarButton.  The image will be invisible
		/// since the images are implemented as background images, however the hover and focus effects can
		/// be accomplished by overriding the default css values.
		/// The actual size of the button is "clipped" and defined by the width and height wherein rendered.
		/// So the actual size of the background image must be larger than the defined CalendarButton rendering size.
		/// </summary>
		public string CalendarIconCssClass
		{
			get
			{
				// The button only exists once CreateChildControls has run, so it is ensured before
				// its class is read or written; this is also what lets the constructor set a
				// default class.
				EnsureChildControls();
				return CalendarButton.CssClass;
			}
			set
			{
				EnsureChildControls();
				CalendarButton.CssClass = value;
			}
	 }
		//Calendar Control Properties

		public FirstDayOfWeek CalendarFirstDayOfWeek
	  {
			  get
			  {
					EnsureChildControls();
				  return CalendarPicker.FirstDayOfWeek;
				}
			  set
			  {
					EnsureChildControls();
				  CalendarPicker.FirstDayOfWeek = value;
				}
			}

		public CalendarPosition CalendarPopupPosition
	  {
			  get
			  {
					EnsureChildControls();
				  return CalendarPicker.PopupPosition;
				}
			  set
			  {
					EnsureChildControls();
				  CalendarPicker.PopupPosition = value;
				}
			}

		public string CalendarFormatOverride
	  {
			  get
			  {
					EnsureChildControls();
				  return CalendarPicker.Format;
				}
			  set
			  {
					EnsureChildControls();
				  CalendarPicker.Format = value;
				}
			}

		public Unit CalendarButtonWidth
		{
			get { return _calendarButtonWidth; }
			set { _calendarButtonWidth = value; }
		}
		
		#endregion "Public Properties"


		#region "EnhancedCalendar Methods"

		public EnhancedCalendar()
			: base()
		{
			// The default class name doubles as a marker: Render adds the embedded icon as an
			// inline background image only while the class still equals this string.
			CalendarIconCssClass = "EWC_Default_CalendarIconCssClass";
			CalendarButtonWidth = new Unit(31.0, UnitType.Pixel);
		}
		
		protected override void Render(HtmlTextWriter writer)
		{
			EnsureChildControls();
			
			RenderDesignTimeStyles(writer);
			
			RenderContainerBegin(writer, false);
			RenderLeftSide(writer);
			RenderRightContainerBegin(writer);
	
			if (LabelMode)
				RenderRightLabel(writer);
			else
			{
				writer.AddStyleAttribute("float", "left");
				writer.AddStyleAttribute("clear", "none");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				// Unit.Value is a double and the cast truncates it, so the default 31.0 px passes
				// 31, and 31.9 px would also pass 31; the unit type is not passed on.
				RenderRightTextBox(writer, (int)CalendarButtonWidth.Value);
				writer.RenderEndTag();
			
				writer.AddStyleAttribute("float", "left");
				writer.AddStyleAttribute("clear", "none");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				CalendarButton.CssClass = CalendarIconCssClass;
				// A page that sets its own icon class gets no inline background, so its stylesheet
				// must supply the image.
				if (CalendarIconCssClass == "EWC_Default_CalendarIconCssClass")
				{
					CalendarButton.Style["background-image"] = "url(" + this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "EnhancedWebControlsCSharp.Resources.CalendarIcon.png") + ")";
					CalendarButton.Style["background-repeat"] = "no-repeat";
			 }
				CalendarButton.RenderControl(writer);
				writer.RenderEndTag();

				CalendarPicker.RenderControl(writer);
			}
			RenderRightContainerEnd(writer);
			RenderContainerEnd(writer);
		}

	 	protected override void CreateChildControls()
		{
			Controls.Clear();
			// RightTextBox is read below, so the inherited children are rebuilt after clearing the
			// collection and before the extender is configured.
			base.CreateChildControls();
			
			// Calendar Button
			CalendarButton = new LinkButton();
			CalendarButton.ID = "CalendarButton";
			Controls.Add(CalendarButton);
			
			//Calendar control
			CalendarPicker = new CalendarExtender();
			CalendarPicker.ID = "CalendarPicker";
			CalendarPicker.TargetControlID = RightTextBox.UniqueID;
			CalendarPicker.PopupButtonID = CalendarButton.UniqueID;
			Controls.Add(CalendarPicker);
			
			RightTextBox.Attributes.Add("autocomplete", "off");
		}
		
		
		protected override void OnPreRender(EventArgs e)
		{
			// Set before the base pre-render so the inherited logic sees phone mode off for this
			// control, whatever the page assigned.
			PhoneMode = false;
			base.OnPreRender(e);

			// In label mode the button is never rendered, and hidden or disabled controls get no
			// focus handlers.
			if (LabelMode == false && Visible && Enabled)
				SetCalendarButtonClientScripts();
		}

		#endregion "EnhancedCalendar Methods"
		
		#region "Private Methods"

		private string GetCalButtonOnBlurClientScript()
		{
			// Both label classes must be non-empty; otherwise null is returned and
			// SetCalendarButtonClientScripts adds no onblur handler. The script puts the left
			// label back to its inactive class.
			if (!string.IsNullOrEmpty(GetActiveLabelClass()) && !string.IsNullOrEmpty(GetInactiveLabelClass()))
				return "document.getElementById('" + LeftLabel.ClientID + "').className= '" + GetInactiveLabelClass() + "';";
			else
				return null;
		}


		private string GetCalButtonOnFocusClientScript()
		{
			// Mirror of the blur script: it sets the left label to the active class while the
			// button has focus.
			if (!string.IsNullOrEmpty(GetActiveLabelClass()) && !string.IsNullOrEmpty(GetInactiveLabelClass()))
				return "document.getElementById('" + LeftLabel.ClientID + "').className= '" + GetActiveLabelClass() + "';";
			else
				return null;
		}

		protected void SetCalendarButtonClientScripts()
		{
			string blurScripts = GetCalButtonOnBlurClientScript();
			string focusScripts = GetCalButtonOnFocusClientScript();


			if (string.IsNullOrEmpty(blurScripts) == false)
				CalendarButton.Attributes.Add("onblur", blurScripts);

			if (string.IsNullOrEmpty(focusScripts) == false)
				CalendarButton.Attributes.Add("onfocus", focusScripts);
		}

		#endregion "Private Methods"
	}
}
