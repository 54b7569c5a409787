/*
 * Wraps an ASP.NET CheckBox and a description Label inside the two-sided LabeledInput layout, and
 * exposes the checkbox's Checked and AutoPostBack and the label's text as its own properties.
 * Every wrapper calls EnsureChildControls, so the inner controls exist whenever a property is
 * touched. The inner CheckedChanged event is raised again with this control as the sender.
 * OnPreRender adds client focus and blur handlers that restyle the left label. Render writes
 * either the checked value as read-only text, with the real inputs hidden, or the styled checkbox
 * in a fixed 22-pixel box followed by the description, with widths adjusted for Internet Explorer.
 */
#region Using Directives

using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
#endregion


namespace EnhancedWebControls
{
    /// <summary>
    /// Renders a LabeledInput with a HTML CheckBox input.  EnhancedCheckBox extends the basic ASP.NET 
    /// CheckBox control with CSS styling options and an integrated description label.
    /// </summary>
    [ToolboxData("<{0}:EnhancedCheckBox runat=server></{0}:EnhancedCheckBox>")]
    [System.ComponentModel.DefaultProperty("Checked")]
    [System.ComponentModel.DefaultEvent("CheckedChanged")]
    public class EnhancedCheckBox : LabeledInput
    {
        /// <summary>
        /// Occurs while the checkbox is Checked/Unchecked.
        /// </summary>
        public event EventHandler CheckedChanged;
        /// <summary>
        /// Handles the checkbox value changing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void RightCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Raised again through OnCheckChanged, so page handlers see this control, not the
            // inner checkbox, as the sender.
            OnCheckChanged(this, e);
        }

        /// <summary>
        /// Raises the <see cref="E:CheckedChanged"/> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnCheckChanged(object sender, EventArgs e)
        {
            // With no subscribers nothing is raised. The sender parameter is not used; this
            // control is always passed as the sender.
            if (CheckedChanged != null)
                CheckedChanged( this, e);
        }
        #region Fields

        /// <summary>
        /// Created in CreateChildControls and exposed read-only through RightCheckbox.
        /// </summary>
        private CheckBox _rightCheckBox;
        private Label _descriptionLabel;

        #endregion

        #region Properties

        /// <summary>
        /// Determines if RIGHT CHECKBOX pixel shift is disabled. Whenever Customize to fit data option is disabled, 
        /// the Right Checkbox will have a very slight pixel shift to align it with the corresponding label text.        
        /// Enable this option to remove such a shift of the Checkbox Input.
        /// </summary>
        public bool DisableCheckBoxPixelShift { get; set; }

        /// <summary>
        /// Gets or sets the field description.
        /// </summary>
        /// <value>The field description.</value>
        [System.ComponentModel.Localizable(true)]
        public string FieldDescription
        {
            set
            {
                // Setting the description before the normal creation step builds the children
                // early, so the text is stored on the label that will be rendered.
                EnsureChildControls();

                _descriptionLabel.Text = value;
            }
            get
            {
                EnsureChildControls();

                return _descriptionLabel.Text;
            }
        }

        /// <summary>
        /// Gets or sets a value of the underlying right checkbox control.
        /// </summary>
        /// <value>The checked value of the underlying right checkbox control.</value>
        public bool Checked
        {
            set
            {
                EnsureChildControls();

                _rightCheckBox.Checked = value;
            }
            get
            {
                EnsureChildControls();

                return _rightCheckBox.Checked;
            }
        }
        
        /// <summary>
        /// Gets or sets the auto-postback setting of the underlying right checkbox control.
        /// </summary>
        /// <value>The auto-postback value of the underlying right checkbox control.</value>
        public bool AutoPostBack
        {
            set
            {
                EnsureChildControls();

                _rightCheckBox.AutoPostBack = value;
            }
            get
            {
                EnsureChildControls();

                return _rightCheckBox.AutoPostBack;
            }
        }

        /// <summary>
        /// Gets the underlying right WebControl object.
        /// </summary>
        /// <value>The right WebControl checkbox.</value>
        public CheckBox RightCheckbox
        {
            get
            {
                EnsureChildControls();

                return _rightCheckBox;
            }
        }

        /// <summary>
        /// Gets or sets the tool tip for this control, which is also applied to the underlying checkbox and description label.
        /// </summary>
        /// <value>The tool tip.</value>
        public override string ToolTip
        {
            get
            {
                EnsureChildControls();
                return base.ToolTip;
            }
            set
            {
                // Setting the tooltip copies it to the inner checkbox and to the description
                // label, so hovering any part shows it. Reading returns only the base value.
                EnsureChildControls();
                base.ToolTip = value;
                _rightCheckBox.ToolTip = value;
                _descriptionLabel.ToolTip = value;
            }
        }

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="EnhancedCheckBox"/> class.
        /// </summary>
        public EnhancedCheckBox()
            : base()
        {
        }

        #endregion
        

        #region PreRendering and component management
        /// <summary>
        /// Creates the child controls of this EnhancedCheckBox, using the default 
        /// ASP.NET Infrastructure styles and controls: specifically <see cref="Label"/> and <see cref="CheckBox"/> controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            /* Clear the Control's list of controls/components to be safe*/
            Controls.Clear();
            // The base call creates _leftLabel and _rightLabel, which are used later, so it runs
            // before the checkbox is created and linked.
            base.CreateChildControls();

            _rightCheckBox = new CheckBox();
            _rightCheckBox.ID = "RightCheckBox";
            // The text is cleared so the checkbox renders no caption of its own; the description
            // label is written beside it instead.
            _rightCheckBox.Text = string.Empty;
            // The handler is attached each time the children are rebuilt, which is what lets
            // CheckedChanged reach this control's subscribers on post-back.
            _rightCheckBox.CheckedChanged +=new EventHandler(RightCheckBox_CheckedChanged); 
            Controls.Add(_rightCheckBox);

            _descriptionLabel = new Label();
            _descriptionLabel.ID = "DescLabel";
            _descriptionLabel.Text = string.Empty;
            Controls.Add(_descriptionLabel);

            _leftLabel.AssociatedControlID = _rightCheckBox.ID;
        }
        /// <summary>
        /// Performs checkbox setup tasks before rendering the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Focus styling is wired only when the checkbox can be used: visible, enabled and not
            // shown as a label.
            if (Visible && !LabelMode && Enabled )
                SetCheckBoxClientScripts();//Register control-specific javascript
        }
        #endregion

        #region Rendering Methods

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();

            //Optional fun little workaround for IE to remove a output pixel shifting problem with the checkbox input.
            RenderDesignTimeStyles(writer);
            
            // The width shift is skipped at design time, so Page.Request.Browser is only read for
            // real requests.
            if (!DesignMode)
            {
                if (!DisableCheckBoxPixelShift && WebControlUtilities.IsBrowserIE(Page.Request.Browser))
                {
                    if (!LabelMode)
                    {
                        // Applies only to pixel widths: 5 pixels move from the label to the field,
                        // so a 150px label and a 200px field become 145px and 205px. Percentage
                        // and unset widths are left unchanged.
                        if (LabelWidth.Value > 0 && LabelWidth.Type == UnitType.Pixel)
                            LabelWidth = Unit.Pixel((int)LabelWidth.Value - 5);
                        if (FieldWidth.Value > 0 && FieldWidth.Type == UnitType.Pixel)
                            FieldWidth = Unit.Pixel((int)FieldWidth.Value + 5);
                    }
                }
            }

            RenderContainerBegin(writer, true);         //Render the control's container

            RenderLeftSide(writer);     //Render the left-hand side of the control where the label lives

            RenderRightContainerBegin(writer);//writes the right-containing div      //Render the right hand side of the control where the textbox lives
            if (LabelMode)
            {
                // In label mode the value is shown through Boolean.ToString, so readers see True
                // or False.
                _rightLabel.CssClass = "EWC__Label";
                _rightLabel.Text = Checked.ToString();
                _rightLabel.RenderControl(writer);

                // The checkbox and description are still written, but hidden with display:none. A
                // hidden checked box still posts its value with the form.
                _rightCheckBox.Style["display"] = "none";
                _descriptionLabel.Style["display"] = "none";
                _rightCheckBox.RenderControl(writer);
                _descriptionLabel.RenderControl(writer);
            }
            else
            {
                
                // These inline styles remove the border and padding and set small fixed margins,
                // so the box sits 2px down and 1px in from the edges of its 22-pixel wrapper.
                _rightCheckBox.Style["overflow"] = "hidden";
                _rightCheckBox.Style["float"] = "left";
                _rightCheckBox.Style["margin-top"] = "2px";
                _rightCheckBox.Style["margin-right"] = "0px";
                _rightCheckBox.Style["margin-bottom"] = "0px";
                _rightCheckBox.Style["margin-left"] = "1px";
                _rightCheckBox.Style["border"] = "none";
                _rightCheckBox.Style["padding"] = "0px";

                _descriptionLabel.CssClass = "EWC__DescriptionLabel";
                _descriptionLabel.Style["display"] = "block";
                _descriptionLabel.Style["float"] = "left";
                _descriptionLabel.Style["padding-left"] = "4px";

                // Leaves room for the 22px checkbox wrapper and the 4px left padding: a 200px
                // field gives a 174px description.
                if (FieldWidth.Value > 0 && FieldWidth.Type == UnitType.Pixel)
                    _descriptionLabel.Style["width"] = Unit.Pixel((int)FieldWidth.Value - 26).ToString();
                
                // The checkbox is wrapped in a fixed 22x22 div with overflow hidden, so its
                // rendered size cannot push the description out of line.
                RenderCheckBoxOuterDivBegin(writer);
                _rightCheckBox.RenderControl(writer);
                RenderCheckBoxOuterDivEnd(writer);
                _descriptionLabel.RenderControl(writer);
            }
            RenderRightContainerEnd(writer);//ends the right-containing div

            RenderContainerEnd(writer);     //End the container    
        }

        protected void SetCheckBoxClientScripts()
        {
            // The class chosen here is fixed into the onblur script at pre-render. If ErrorMode is
            // set at that point, blur restores the error style instead of the normal one.
            string labelStyle = "EWC__Label";
            if (ErrorMode)
                labelStyle = "EWC__ErrorLabel";


            // InputAttributes puts the handlers on the input element itself rather than on the
            // span ASP.NET can wrap around it. Focus marks the left label as active and blur
            // restores the chosen class.
            _rightCheckBox.InputAttributes.Add("onblur", "document.getElementById('" + _leftLabel.ClientID + 
                "').className= '" + labelStyle + "';");
            _rightCheckBox.InputAttributes.Add("onfocus", "document.getElementById('" + _leftLabel.ClientID + 
                "').className= 'EWC__ActiveLabel';");
        }
        
        protected void RenderCheckBoxOuterDivBegin(HtmlTextWriter writer)
        {
            // Written as raw markup. The 22px size, together with the description's 4px padding,
            // matches the 26px that Render subtracts from the description width.
            writer.Write("<div style='border:none;width:22px;height:22px;" +
                                    "overflow:hidden;float:left;clear:none;'>");
        }

        protected void RenderCheckBoxOuterDivEnd(HtmlTextWriter writer)
        {
            writer.Write("</div>");
        }
        #endregion
    }
}
