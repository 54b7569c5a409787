/*
 * Extends EnhancedTextBox into a date field. CreateChildControls adds a LinkButton and an AJAX
 * Control Toolkit CalendarExtender that is bound to the inherited right textbox. The calendar
 * properties pass their values straight to that extender. OnInit resolves the embedded icon URL.
 * OnPreRender forces PhoneMode off, rejects the OnKeyUp post-back mode, falls back to that icon
 * and links the extender's shown and hidden events to the textbox's focus and blur scripts. Render
 * writes either the read-only label or a textbox, an icon button and the extender, floated side by
 * side inside the base container.
 */
#region Using Directives

using AjaxControlToolkit;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System;

#endregion

namespace EnhancedWebControls
{
    /// <summary>
    /// Renders a textbox that utilizes the ASP.Net AJAX CalendarExtender control 
    /// to provide user-friendly calendar date picking.
    /// </summary>
    [System.ComponentModel.DefaultEvent("TextChanged")]
    [ToolboxData("<{0}:EnhancedCalendar runat=server></{0}:EnhancedCalendar>")]
    [System.ComponentModel.DefaultProperty("Text")]
    public class EnhancedCalendar : EnhancedTextBox
    {
        #region Fields

        /// <summary>
        /// Created in CreateChildControls. Every property that touches it calls EnsureChildControls
        /// first, so it exists whenever it is read or written.
        /// </summary>
        protected CalendarExtender _calendarPicker;
        protected LinkButton _calendarButton;

        /// <summary>
        /// Web resource URL of the embedded icon. It is filled in OnInit and used in OnPreRender
        /// when CalendarButtonImageUrl is empty.
        /// </summary>
        private string _defaultCalendarButtonImageUrl;
        #endregion

        #region Properties

        /// <summary>
        /// The first day of week that will be displayed in the popped-up calendar.
        /// </summary>        
        public FirstDayOfWeek CalendarFirstDayOfWeek
        {
            get
            {
                // EnsureChildControls builds the extender on first access, so calendar settings
                // given in markup have an object to land on before the normal creation step.
                EnsureChildControls();

                return _calendarPicker.FirstDayOfWeek;
            }
            set
            {
                EnsureChildControls();

                _calendarPicker.FirstDayOfWeek = value;
            }
        }

        /// <summary>
        /// The position of the popped-up calendar with respect to the data-entry-field.
        /// </summary>        
        public CalendarPosition CalendarPopupPosition
        {
            get
            {
                EnsureChildControls();

                return _calendarPicker.PopupPosition;
            }
            set
            {
                EnsureChildControls();

                _calendarPicker.PopupPosition = value;
            }

        }
        /// <summary>
        /// Override for the date format to be used when the textbox is popped-up.  Note, any override will only be used for the popped up calender, not for static rendered date.
        /// </summary>        
        public string CalendarFormatOverride
        {
            get
            {
                EnsureChildControls();

                return _calendarPicker.Format;
            }
            set
            {
                EnsureChildControls();
                _calendarPicker.Format = value;
            }
        }
        /// <summary>
        /// Gets or sets the width of button that pops-up the calendar when clicked.
        /// </summary>
        public Unit CalendarButtonWidth { get; set; }

        /// <summary>
        /// Gets or sets the image URL of the button used to pop-up the calendar.  If this value is empty, the calendar button will use the default calendar icon.
        /// </summary>
        public string CalendarButtonImageUrl { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnhancedCalendar"/> class.
        /// </summary>
        public EnhancedCalendar()
        {
            // Defaults to 31. Render passes (int)Value, so a width of 31.6 becomes 31 and the unit
            // type is not passed on.
            CalendarButtonWidth = new Unit(31);
        }

        #endregion

        #region Rendering Methods

        /// <summary>
        /// This method is used by ASP.NET to render the output to the client browser.
        /// This method outputs a div, a label, and one calendar textbox.
        /// </summary>
        /// <param name="writer">The output stream used for rendering.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // The child controls must exist before _calendarButton and _calendarPicker are styled
            // and rendered below.
            EnsureChildControls();
            RenderDesignTimeStyles(writer);

            //Render the control's container
            RenderContainerBegin(writer, false);

            //Render the left-hand side of the control where the label lives        
            RenderLeftSide(writer);

            //Render the right hand side of the control where the textbox lives
            RenderRightContainerBegin(writer);//writes the right-containing div

            // In label mode only the read-only value is written and the button and extender are
            // skipped, just as OnPreRender skips their client scripts then.
            if (LabelMode)
                RenderRightLabel(writer);
            else
            {
                // The textbox and the icon each go in their own left-floated div with clear:none,
                // so they sit on one line inside the right container.
                writer.AddStyleAttribute("float", "left");
                writer.AddStyleAttribute("clear", "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);

                RenderRightTextBox(writer, (int)CalendarButtonWidth.Value);

                writer.RenderEndTag();

                writer.AddStyleAttribute("float", "left");
                writer.AddStyleAttribute("clear", "none");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                _calendarButton.CssClass = "EWC__CalendarIcon";
                

                // By render time this holds either the caller's URL or the embedded icon, because
                // OnPreRender fills in the default when it is empty.
                _calendarButton.Style["background-image"] = "url(" + CalendarButtonImageUrl + ")";
                _calendarButton.Style["background-repeat"] = "no-repeat";

                _calendarButton.RenderControl(writer);
                writer.RenderEndTag();

                // The extender is rendered only in edit mode, so in label mode no pop-up calendar
                // reaches the page.
                _calendarPicker.RenderControl(writer);
                
            }

            //End right-containing div
            RenderRightContainerEnd(writer);

            //End the container
            RenderContainerEnd(writer);

        }
        #endregion

        #region PreRendering and component management
        /// <summary>
        /// Used to create the child controls for the EnhancedCalendar, which includes a TextBox (_rightTextBox), a CalendarExtender (_calendarPicker), and a CalendarButton (_calendarButton).
        /// </summary>
        protected override void CreateChildControls()
        {
            /* Clear the Control's list of controls/components to be safe*/
            Controls.Clear();
            // The base call creates _rightTextBox and _leftLabel, which the lines below use, so it
            // must run before them.
            base.CreateChildControls();

            _calendarButton = new LinkButton();
            _calendarButton.ID = "CalendarButton";
            Controls.Add(_calendarButton);

            _calendarPicker = new CalendarExtender();
            _calendarPicker.ID = "CalendarPicker";
            // The extender finds the textbox and the button by their UniqueIDs, so both must be
            // created and added before these assignments.
            _calendarPicker.TargetControlID = _rightTextBox.UniqueID;
            _calendarPicker.PopupButtonID = _calendarButton.UniqueID;
            Controls.Add(_calendarPicker);

            _rightTextBox.AutoCompleteType = AutoCompleteType.Disabled;
            // Links the left label to the date textbox, so clicking the label moves focus to the
            // textbox.
            _leftLabel.AssociatedControlID = _rightTextBox.ID;
        }

        /// <summary>
        /// Performs calendar and textbox textbox setup tasks before rendering the controls to the page.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            
            this.PhoneMode = false; //Always set this when using calendar picker because the PhoneMode property is misapplied to the calendar picker and mucks up things if set.
            // This is checked before base.OnPreRender, so an unsupported mode fails before any
            // base pre-render work runs.
            if (this.AutoPostBackMode == AutoPostBackModes.OnKeyUp) //enforce limitations
                throw new NotSupportedException("The Calendar Control Doesn't support the OnKeyUp AutoPostBackMode");
            base.OnPreRender(e);

            // Runs after OnInit has resolved the default, so an empty URL is replaced by the
            // embedded icon.
            if (string.IsNullOrEmpty(CalendarButtonImageUrl))
                CalendarButtonImageUrl = _defaultCalendarButtonImageUrl;
            
            // Hidden, disabled and label-mode instances get no pop-up event handlers.
            if (!LabelMode && Visible && Enabled)
                SetCalendarPickerClientScripts();//Register control-specific javascript
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Resolved in OnInit rather than in the constructor because Page is only set once the
            // control is in the page tree. The resource name must match the PNG embedded in the
            // assembly.
            _defaultCalendarButtonImageUrl = Page.ClientScript.GetWebResourceUrl(this.GetType(), "EnhancedWebControls.Resources.CalendarIcon.png");
        }
        protected void SetCalendarPickerClientScripts()
        {
            // The extender's hidden and shown events reuse the textbox's blur and focus scripts,
            // so the calendar closing and opening run the same client script as the textbox losing
            // and gaining focus.
            _calendarPicker.OnClientHidden = "function () {" + GetOnBlurClientScript(RightTextBox.ClientID) + ";}";
            _calendarPicker.OnClientShown = "function () {" + GetOnFocusClientScript(RightTextBox.ClientID) + ";}";
        }

        #endregion
    }
}
