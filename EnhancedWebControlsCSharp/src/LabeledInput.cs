/*
 * Provides the shared base for a form field paired with a caption: two Label children (LeftLabel
 * for the caption, RightLabel as a second label) plus sizing, alignment and CSS-class settings,
 * most of them held in ViewState. OnInit links the embedded default style sheet into the page head
 * once, and CreateChildControls builds the two labels. The public label accessors call
 * EnsureChildControls, so they work at any point in the lifecycle. The protected Render* helpers
 * emit the outer container as either a one-row table or a floated div, then a left cell or div
 * holding the caption, then the opening of the right cell or div. The base Render writes only
 * design-time styles; the helpers are protected virtual so they can be called in begin, content,
 * end order.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace EnhancedWebControlsCSharp
{
    public abstract class LabeledInput : CompositeControl
    {
        /// <summary>
        /// Values start at 1, so default(FieldAlignment) is 0 and matches no member; the switch in
        /// RenderRightContainerBegin treats any such value as Left.
        /// </summary>
        public enum FieldAlignment
        {
            Right = 1,
            Left = 2,
            Center = 3
        }

        /// <summary>
        /// Caption label whose Text, ToolTip and CssClass are driven by LabelText, ToolTip and
        /// GetInactiveLabelClass; null until CreateChildControls runs.
        /// </summary>
        protected Label LeftLabel;
        /// <summary>
        /// Second label, reached through LabelModeCssClass, ToolTip and the RightLabel* accessors;
        /// nothing in this class renders it.
        /// </summary>
        protected Label RightLabel;

        #region Properties
        [System.ComponentModel.Category ("Appearance")]
        public Unit LabelWidth
        {
            // Unboxing cast: it works because the constructor stores a Unit here. A missing entry
            // would be null, and casting null to the Unit struct throws.
            get { return (Unit)this.ViewState["LabelWidth"]; }
            set { this.ViewState["LabelWidth"] = value; }
        }

        [System.ComponentModel.Category ("Appearance")]
        public Unit FieldWidth
        {
            get { return (Unit)this.ViewState["FieldWidth"]; }
            set { this.ViewState["FieldWidth"] = value; }
        }

        [System.ComponentModel.DefaultValue("22px")]
        [System.ComponentModel.Category ("Appearance")]
        public Unit TableModeRowHeight
        {
            get { return (Unit)this.ViewState["TableModeRowHeight"]; }
            set { this.ViewState["TableModeRowHeight"] = value; }
        }

        [System.ComponentModel.Category ("Appearance"),
        System.ComponentModel.DefaultValue(typeof(FieldAlignment), "Left")]
        public FieldAlignment FieldAlign
        {
            // Same unboxing as the Unit getters; the constructor seeds Left so the entry exists.
            get { return (FieldAlignment)this.ViewState["FieldAlign"]; }
            set { this.ViewState["FieldAlign"] = value; }
        }

        [System.ComponentModel.DefaultValue(false),
        Localizable(true),
        Category ("Appearance")]
        public bool LabelMode
        {
            // Convert.ToBoolean returns false for a missing (null) entry, so LabelMode reads false
            // until set, matching its DefaultValue.
            get { return Convert.ToBoolean(this.ViewState["LabelMode"]); }
            set { this.ViewState["LabelMode"] = value; }
        }

        /// <summary>
        /// These class names and the two flags below are plain auto-properties rather than
        /// ViewState entries, so each holds only what the constructor, markup or code sets on the
        /// current request.
        /// </summary>
        [Category ("Appearance")]
        public string ErrorLabelCssClass { get; set; }

        [Category ("Appearance")]
        public string ActiveLabelCssClass { get; set; }

        [Category ("Appearance")]
        public string LabelCssClass { get; set; }

        /// <summary>
        /// ErrorMode only switches the caption class returned by GetInactiveLabelClass from
        /// LabelCssClass to ErrorLabelCssClass.
        /// </summary>
        [System.ComponentModel.DefaultValue(false), 
        Category ("Appearance")]
        public bool ErrorMode { get; set; }

        [Category ("Appearance")]
        public bool RenderInTableMode { get; set; }

        [Category ("Appearance")]
        public string LabelModeCssClass 
        {
            get
            {
                // Reads straight from RightLabel, so EnsureChildControls must create it first; the
                // value is whatever CreateChildControls assigned unless it has been set since.
                this.EnsureChildControls();
                return RightLabel.CssClass;
            }
            set
            {
                this.EnsureChildControls();
                RightLabel.CssClass = value;
            } 
        }

        public override string ToolTip
        {
            get
            {
                // The getter reports only LeftLabel's tooltip. The setter copies the same text to
                // both labels, and the control's own ToolTip is never stored.
                this.EnsureChildControls();
                return LeftLabel.ToolTip;
            }
            set
            {
                this.EnsureChildControls();
                LeftLabel.ToolTip = value;
                RightLabel.ToolTip = value;
            }
        }

        [Category ("Appearance"),
        DefaultValue(""),
        Localizable(true)]
        public string LabelText
        {
            get
            {
                // Stored on LeftLabel itself, so the text lives in that label's state rather than
                // in this control's ViewState entries.
                this.EnsureChildControls();
                return LeftLabel.Text;
            }
            set
            {
                this.EnsureChildControls();
                LeftLabel.Text = value;
            }
        }

        public System.Web.UI.AttributeCollection LeftLabelAttributes
        {
            get 
            {
                // Attributes added through this collection end up on the element LeftLabel
                // renders.
                this.EnsureChildControls();
                return LeftLabel.Attributes;
            }
        }

        public string LeftLabelClientID
        {
            get
            {
                // The returned IDs carry this control's naming-container prefix, because
                // CompositeControl implements INamingContainer.
                this.EnsureChildControls();
                return LeftLabel.ClientID;
            }
        }

        public string LeftLabelUniqueID
        {
            get
            {
                this.EnsureChildControls();
                return LeftLabel.UniqueID;
            }
        }

        public System.Web.UI.AttributeCollection RightLabelAttributes
        {
            get
            {
                this.EnsureChildControls();
                return RightLabel.Attributes;
            }
        }

        public string RightLabelClientID
        {
            get
            {
                this.EnsureChildControls();
                return RightLabel.ClientID;
            }
        }

        public string RightLabelUniqueID
        {
            get
            {
                this.EnsureChildControls();
                return RightLabel.UniqueID;
            }
        }

        #endregion Properties

        /// <summary>
        /// Constructor
        /// </summary>
        public LabeledInput()
        {
            // Set defaults
            this.LabelCssClass = "EWC_Default_LabelCssClass";
            this.ActiveLabelCssClass = "EWC_Default_ActiveLabelCssClass";
            this.ErrorLabelCssClass = "EWC_Default_ErrorLabelCssClass";
            this.CssClass = "EWC_Default_LabeledInputCssClass";
            // Seeds each cast-based ViewState getter so it finds a value. The 180px field plus the
            // 100px label gives the default 280px div width in RenderContainerBegin.
            this.FieldAlign = FieldAlignment.Left;
            this.TableModeRowHeight = new Unit ("22px");
            this.LabelWidth = new Unit (100, UnitType.Pixel);
            this.FieldWidth = new Unit (180, UnitType.Pixel);
        }

        /// <summary>
        /// Add style sheet declarations to the header if they're not already present
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Only include the style sheet if it's not already included
            if (!DesignMode && Page.Header.FindControl("LabeledInputDefaultStyleSheet") == null)
            {
                // Runs only at run time, and only once per page: a second LabeledInput finds the
                // link's ID in Page.Header and skips it. Page.Header must exist, so the page needs
                // a server-side head, and the CSS must be an embedded web resource under this
                // exact name.
                string styleLink = "<link href=\"" + Page.ClientScript.GetWebResourceUrl(GetType(), "EnhancedWebControlsCSharp.Resources.LabeledInputDefaultStyleSheet.css") + "\" type=\"text/css\" rel=\"stylesheet\" />";

                System.Web.UI.LiteralControl styleSheet = new LiteralControl(styleLink);
                styleSheet.ID = "LabeledInputDefaultStyleSheet";

                Page.Header.Controls.Add(styleSheet);
            }
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps a rerun (see RecreateChildControls) from adding a second pair
            // of labels.
            Controls.Clear();

            LeftLabel = new Label();
            LeftLabel.ID = "LeftLabel";
            // The fixed IDs only need to be unique within this control's naming container, which
            // lets several of these controls share one page.
            Controls.Add(LeftLabel);

            RightLabel = new Label();
            RightLabel.ID = "RightLabel";

            // Set default label mode class, will be changed when rendering if LabelModeCssClass is set
            RightLabel.CssClass = "EWC_Default_LabelModeCssClass";
            Controls.Add (RightLabel);
        }

        protected override void RecreateChildControls()
        {
            // Forcing the flag false makes EnsureChildControls call CreateChildControls again. New
            // Label objects replace the old ones, so LabelText, ToolTip or LabelModeCssClass
            // values set on the previous labels are not carried over by this code.
            ChildControlsCreated = false;
            EnsureChildControls();
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Makes sure the labels exist before base PreRender processing and anything later in
            // the lifecycle touches them.
            EnsureChildControls();
 	        base.OnPreRender(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();

            RightLabel.CssClass = LabelModeCssClass;

            // Base output is just the design-time style block; no container or labels are written
            // here.
            RenderDesignTimeStyles(writer);
        }

        /// <summary>
        /// Renders the design-time styles for both existing and sub-classed LabeledInput controls.
        /// </summary>
        /// <param name="writer">HtmlWriter being used to write the output</param>
        /// <remarks>
        /// This is only used to provide better design-time rendering of the base LabeledInput control, if you are using it directly.
        /// </remarks>
        protected virtual void RenderDesignTimeStyles(HtmlTextWriter writer)
        {
            // OnInit skips the header link in design mode, so the designer surface gets the same
            // CSS inlined in a style tag instead.
            if (DesignMode)
            {
                string tmpString;
                // The Type overload prefixes LabeledInput's namespace, which gives the same
                // resource name that OnInit links.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(typeof(LabeledInput).Assembly.GetManifestResourceStream(typeof(LabeledInput), "Resources.LabeledInputDefaultStyleSheet.css")))
                {
                    tmpString = "<style type=\"text/css\">" + sr.ReadToEnd() + "</style>";
                    sr.Close();

                    System.Web.UI.LiteralControl sl = new System.Web.UI.LiteralControl(tmpString);
                    sl.RenderControl(writer);
                }
            }
        }

        /// <summary>
        /// Caption class for the inactive state: ErrorLabelCssClass when ErrorMode is on, otherwise
        /// LabelCssClass. It is virtual so a subclass can add further states.
        /// </summary>
        protected virtual string GetInactiveLabelClass()
        {
            if (ErrorMode)
                return ErrorLabelCssClass;
            else
                return LabelCssClass;
        }

        /// <summary>
        /// Counterpart for the active state; returns ActiveLabelCssClass unchanged.
        /// </summary>
        protected virtual string GetActiveLabelClass()
        {
            return ActiveLabelCssClass;
        }

        #region RenderRegion

        protected virtual void RenderContainerBegin (HtmlTextWriter writer, bool overflowHidden)
        {
            if (RenderInTableMode)
            {
                // Table mode builds a table with zero spacing and zero padding, whose height comes
                // from TableModeRowHeight (22px by default). It leaves one top-aligned row open
                // for the left and right cells.
                writer.AddAttribute("id", this.ClientID);
                writer.AddStyleAttribute(HtmlTextWriterStyle.BorderCollapse, "collapse");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "0px");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Margin, "0px");
                writer.AddAttribute("cellspacing", "0");
                writer.AddAttribute("cellpadding", "0");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, TableModeRowHeight.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Table);

                // Align to top
                writer.AddAttribute("valign", "top");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            }
            else
            {
                // Div mode edits this.Style itself, so display and width are overwritten on every
                // render, while float, clear and padding are defaulted only when the page has not
                // set them.
                writer.AddAttribute("id", this.ClientID);

                // Use display = block so that we get predetermined widths
                this.Style["display"] = "block";

                if (this.Style["float"] == null)
                    this.Style["float"] = "left";

                if (this.Style["clear"] == null)
                    this.Style["clear"] = "both";

                if (this.Style["padding"] == null)
                    this.Style["padding"] = "1px 0px 1px 0px";

                // Set width
                this.Style["width"] = new Unit(FieldWidth.Value + LabelWidth.Value, UnitType.Pixel).ToString();

                // Add CSS Class
                if (!string.IsNullOrEmpty(this.CssClass))
                    writer.AddAttribute("class", this.CssClass);

                // Add attributes
                foreach (string key in this.Style.Keys)
                {
                    // Emits every Style entry inline, including the computed width:
                    // FieldWidth.Value + LabelWidth.Value in pixels, which is 180 + 100 = 280px by
                    // default. Only the numbers are added, so widths given in other units are
                    // summed as though they were pixels.
                    writer.AddStyleAttribute(key, this.Style[key]);
                }

                // Render the start of the container
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }
        }

        protected virtual void RenderContainerEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        protected virtual void RenderLeftContainerBegin(HtmlTextWriter writer)
        {
            // Left cell or div for the caption. A LabelWidth of zero or less leaves out the width
            // attribute entirely.
            if (RenderInTableMode)
            {
                // Set width only if one is provided for the label
                if (LabelWidth.Value > 0)
                    writer.AddAttribute("width", LabelWidth.ToString());

                writer.RenderBeginTag(HtmlTextWriterTag.Td);
            }
            else
            {
                // Floated left with clear set to none, so it sits on the same line as the
                // right-hand div inside the outer div.
                writer.AddStyleAttribute("display", "block");
                writer.AddStyleAttribute("float", "left");
                writer.AddStyleAttribute("clear", "none");

                // Set width only if one is provided for the label
                if (LabelWidth.Value > 0)
                    writer.AddStyleAttribute("width", LabelWidth.ToString());

                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }
        }

        protected virtual void RenderLeftContainerEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        protected virtual void RenderRightContainerBegin(HtmlTextWriter writer)
        {
            // Right cell or div for the field; as on the left side, the width is written only when
            // FieldWidth.Value is above zero.
            if (RenderInTableMode)
            {
                // Set width only if one is provided for the field
                if (FieldWidth.Value > 0)
                    writer.AddAttribute("width", FieldWidth.ToString());

                // The enum name becomes the attribute value, e.g. FieldAlignment.Right gives
                // align="Right".
                writer.AddAttribute("align", FieldAlign.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
            }
            else
            {
                writer.AddStyleAttribute("display", "block");

                // Right both aligns the text and floats the div right; Center only centers the
                // text and still floats left beside the caption.
                switch (FieldAlign)
                {
                    case FieldAlignment.Right:
                        writer.AddStyleAttribute("text-align", "right");
                        writer.AddStyleAttribute("float", "right");
                        break;

                    case FieldAlignment.Center:
                        writer.AddStyleAttribute("text-align", "center");
                        writer.AddStyleAttribute("float", "left");
                        break;

                    case FieldAlignment.Left:
                    // The default branch also catches 0 or any other value outside the enum,
                    // rendering it as Left.
                    default:
                        writer.AddStyleAttribute("text-align", "left");
                        writer.AddStyleAttribute("float", "left");
                        break;
                }

                writer.AddStyleAttribute("clear", "none");

                // Set width only if one is provided for the field
                if (FieldWidth.Value > 0)
                    writer.AddStyleAttribute("width", FieldWidth.ToString());

                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }
        }

        protected virtual void RenderRightContainerEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        protected virtual void RenderLeftLabel(HtmlTextWriter writer)
        {
            // The class is applied only when it is non-empty, so an empty LabelCssClass or
            // ErrorLabelCssClass leaves LeftLabel's existing class in place.
            if (!string.IsNullOrEmpty(GetInactiveLabelClass()))
                LeftLabel.CssClass = GetInactiveLabelClass();

            LeftLabel.RenderControl(writer);
        }

        protected virtual void RenderLeftSide(HtmlTextWriter writer)
        {
            // Begin, label, end must stay in this order so the label lands inside the left
            // container and its tag is closed.
            RenderLeftContainerBegin(writer);
            RenderLeftLabel(writer);
            RenderLeftContainerEnd(writer);
        }

        #endregion RenderRegion
    }
}
