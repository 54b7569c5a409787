/*
 * Abstract base for the labeled inputs. It creates a left caption label and a read-only right
 * label as children, keeps most layout settings in view state, and offers render helpers that
 * subclasses call in a fixed order. A subclass's Render calls RenderContainerBegin, RenderLeftSide
 * and RenderRightContainerBegin, writes its field or RenderRightLabel, then calls
 * RenderRightContainerEnd and RenderContainerEnd, so the tags nest correctly. RenderInTableMode
 * switches the layout between a one-row table and floated divs. OnInit links the embedded
 * stylesheet into the page head once per page, while design mode inlines the same stylesheet at
 * render.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EnhancedWebControls
{
	public abstract class LabeledInput : CompositeControl
	{
        #region Dependency Properties

        /// <summary>
        /// The container code below reads the widths only through their Value, as pixels. The
        /// constructor stores both widths, so the casts find a value.
        /// </summary>
        [Category("Appearance")]
        public Unit LabelWidth
        {
            get { return (Unit)ViewState["LabelWidth"]; }
            set { ViewState["LabelWidth"] = value; }
        }

        [Category("Appearance")]
        public Unit FieldWidth
        {
            get { return (Unit)ViewState["FieldWidth"]; }
            set { ViewState["FieldWidth"] = value; }
        }

        /// <summary>
        /// The DefaultValue matches the 22px the constructor stores. It is used only as the table's
        /// height in table mode.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("22px")]
        public Unit TableModeRowHeight
        {
            get { return (Unit)ViewState["TableModeRowHeight"]; }
            set { ViewState["TableModeRowHeight"] = value; }
        }

        [Category("Appearance")]
        [DefaultValue(typeof(LabeledInput.FieldAlignment), "Left")]
        public LabeledInput.FieldAlignment FieldAlign
        {
            // The cast needs a stored value, and the constructor stores Left.
            get { return (LabeledInput.FieldAlignment)ViewState["FieldAlign"]; }
            set { ViewState["FieldAlign"] = value; }
        }

        [DefaultValue(typeof(LabeledInput.LabelPositions), "Left")]
        [Category("Appearance")]
        public LabeledInput.LabelPositions LabelPosition
        {
            get { return (LabeledInput.LabelPositions)ViewState["LabelPosition"]; }
            set { ViewState["LabelPosition"] = value; }
        }

        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool LabelMode
		{
			// Convert.ToBoolean reads an unset entry as false. When true, subclasses render the
			// value through RenderRightLabel instead of an editable field.
			get { return Convert.ToBoolean(ViewState["LabelMode"]); }
			set { ViewState["LabelMode"] = value; }
        }

        /// <summary>
        /// ErrorMode and RenderInTableMode are plain fields, not view state, so each request must
        /// set them again, from markup or code, before render.
        /// </summary>
        private bool _errorMode;
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ErrorMode
        {
            get
            {
                return _errorMode;
            }
            set
            {
                _errorMode = value;
            }
        }

        private bool _renderInTableMode;
        [Category("Appearance")]
        public bool RenderInTableMode
        {
            get { return _renderInTableMode; }
            set { _renderInTableMode = value; }
        }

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
            // The tooltip lives on the labels, and the getter reads the left one. Subclasses that
            // call base.ToolTip reach this override.
            get
            {
                EnsureChildControls();
                return _leftLabel.ToolTip; 
            }
            set
            {
                EnsureChildControls();
                _leftLabel.ToolTip = value;
                _rightLabel.ToolTip = value;
            }
        }

        #endregion

        #endregion

        #region Sub-Control Properties

        /// <summary>
        /// _leftLabel holds the caption and _rightLabel shows the value in LabelMode. Both exist
        /// only after CreateChildControls, which is why every accessor calls EnsureChildControls
        /// first.
        /// </summary>
        protected Label _leftLabel;
        protected Label _rightLabel;

        [DefaultValue("")]
        [Category("Appearance")]
        [Localizable(true)]
        public string LabelText
        {
            get
            {
                EnsureChildControls();
                return _leftLabel.Text;
            }
            set
            {
                EnsureChildControls();
                _leftLabel.Text = value;
            }
        }

        public Label RightLabel
		{
			get { EnsureChildControls(); return _rightLabel; }
		}
	      
	    public Label LeftLabel
		{
			get { EnsureChildControls(); return _leftLabel; }
		}
	      
        #endregion

        #region Enumerators

        public enum FieldAlignment
        {
            Right = 1,
            Left = 2,
            Center = 3
        }

        /// <summary>
        /// Top stacks the label above the field by narrowing the container, as RenderContainerBegin
        /// shows. Left places them side by side.
        /// </summary>
        public enum LabelPositions
        {
            Left = 1, 
            Top = 2 
        }

        #endregion

        /// <summary>
        /// Runs before view state tracking starts, so these defaults are not saved to view state
        /// themselves; values set later are.
        /// </summary>
        public LabeledInput()
        {
            FieldAlign = FieldAlignment.Left;
            this.LabelPosition = LabeledInput.LabelPositions.Left;
            this.TableModeRowHeight = new Unit(22, UnitType.Pixel);

            // set defaults
            this.LabelWidth = new Unit(LabeledInputDefaultStyles.DefaultLabelWidth, UnitType.Pixel);
            this.FieldWidth = new Unit(LabeledInputDefaultStyles.DefaultFieldWidth, UnitType.Pixel);
        }

        #region OnInit

        /// <summary>
        /// Raises the Init event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The link is added under a fixed ID, so the first instance on a page adds it and
            // later ones find it in the header. Page.Header has to exist for this lookup.
            if (!DesignMode && this.Page.Header.FindControl("LabeledInputDefaultStyleSheet") == null)
            {
                // load css files
                string cssLink = "<link href=\"" + Page.ClientScript.GetWebResourceUrl(GetType(), "EnhancedWebControls.Resources.LabeledInputDefaultStyleSheet.css") + "\" type=\"text/css\" rel=\"stylesheet\" />";
                LiteralControl css = new LiteralControl(cssLink);
                css.ID = "LabeledInputDefaultStyleSheet";
                Page.Header.Controls.Add(css);
            }
        }

        #endregion

        protected override void CreateChildControls()
        {
            // Clears before building, so a second run, as RecreateChildControls causes, replaces
            // the labels instead of adding more.
            this.Controls.Clear();

            _leftLabel = new Label();
            _leftLabel.ID = "LeftLabel";
            _leftLabel.CssClass = "EWC__Label";
            Controls.Add(_leftLabel);

            _rightLabel = new Label();
            _rightLabel.ID = "RightLabel";
            _rightLabel.CssClass = "EWC__LabelMode";
            Controls.Add(_rightLabel);
		}

        protected override void RecreateChildControls()
        {
            // Clearing the flag makes EnsureChildControls call CreateChildControls again, which
            // rebuilds every child.
            ChildControlsCreated = false;
            EnsureChildControls();
        }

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
            // The labels exist before the PreRender event runs, so handlers can use them.
            EnsureChildControls();

            base.OnPreRender(e);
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
            // Only the design-time styles are written here; each subclass overrides Render with
            // the full layout.
            EnsureChildControls();

            RenderDesignTimeStyles(writer);
        }

        protected virtual void RenderDesignTimeStyles(HtmlTextWriter writer)
        {
            if (DesignMode) // this arrangement eliminates the need to assemble this on the server for each rendering
            {
                // The resource name resolves under LabeledInput's namespace, which gives the same
                // stylesheet that OnInit links as a web resource.
                using (System.IO.StreamReader s = new System.IO.StreamReader(typeof(LabeledInput).Assembly.GetManifestResourceStream(typeof(LabeledInput), "Resources.LabeledInputDefaultStyleSheet.css")))
                {
                    string cssLink = "<style type=\"text/css\">" + s.ReadToEnd() + "</style>";
                    s.Close();
                    LiteralControl css = new LiteralControl(cssLink);
                    css.RenderControl(writer);
                }
            }
        }

        protected virtual void RenderContainerBegin(HtmlTextWriter writer, bool overflowHidden)
        {
            // Table mode opens a table with one top-aligned row, and the left and right containers
            // then become its two cells.
            if (RenderInTableMode)
            {
                writer.AddAttribute("id", this.ClientID);
                writer.AddStyleAttribute("border-collapse", "collapse");
                writer.AddStyleAttribute("padding", "0px");
                writer.AddStyleAttribute("margin", "0px");
                writer.AddAttribute("cellspacing", "0");
                writer.AddAttribute("cellpadding", "0");
                writer.AddStyleAttribute("height", TableModeRowHeight.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Table);

                writer.AddAttribute("valign", "top");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            }
            else
            {
                writer.AddAttribute("id", this.ClientID);

                // Display is always forced to block, while float, clear and padding get defaults
                // only when they have not been set.
                this.Style["display"] = "block";
                if (this.Style["float"] == null)
                    this.Style["float"] = "left";
                if (this.Style["clear"] == null)
                    this.Style["clear"] = "both";
                if (this.Style["padding"] == null)
                    this.Style["padding"] = "1px 0px 1px 0px";

                // With the label on top, the container is only as wide as the wider part, so the
                // two floated halves no longer fit side by side and the field wraps below the
                // label. For example, a 100px label and a 200px field give 200px for Top and 300px
                // for Left.
                if (LabelPosition == LabelPositions.Top)
                    this.Style["width"] = new Unit(this.FieldWidth.Value > this.LabelWidth.Value ? this.FieldWidth.Value : this.LabelWidth.Value, UnitType.Pixel).ToString();
                else
                    this.Style["width"] = new Unit(this.FieldWidth.Value + this.LabelWidth.Value, UnitType.Pixel).ToString();

                if (!string.IsNullOrEmpty(this.CssClass))
                    writer.AddAttribute("class", this.CssClass);
                else
                    writer.AddAttribute("class", "EWC__LabeledInput");

                // Every style on this control, including those set just above, goes onto the div.
                foreach (string key in Style.Keys)
                {
                    writer.AddStyleAttribute(key, Style[key]);
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }
        }

        protected virtual void RenderContainerEnd(HtmlTextWriter writer)
        {
            // Table mode closes the row and then the table; div mode has a single tag to close.
            if (RenderInTableMode)
                writer.RenderEndTag();
            writer.RenderEndTag();
        }

        protected virtual void RenderLeftContainerBegin(HtmlTextWriter writer)
        {
            if (RenderInTableMode)
            {
                // A width of zero or less writes no width, which leaves the cell or div to size
                // itself.
                if (LabelWidth.Value > 0)
                    writer.AddAttribute("width", LabelWidth.ToString());

                writer.RenderBeginTag(HtmlTextWriterTag.Td);
            }
            else
            {
                writer.AddStyleAttribute("display", "block");
                writer.AddStyleAttribute("float", "left");
                writer.AddStyleAttribute("clear", "none");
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
            if (RenderInTableMode)
            {
                if (FieldWidth.Value > 0)
                    writer.AddAttribute("width", FieldWidth.ToString());

                // The enum name goes out as the align attribute, for example align="Right".
                writer.AddAttribute("align", FieldAlign.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
            }
            else
            {
                writer.AddStyleAttribute("display", "block");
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
                    default:
                        writer.AddStyleAttribute("text-align", "left");
                        writer.AddStyleAttribute("float", "left");
                        break;
                }
                writer.AddStyleAttribute("clear", "none");
                if (FieldWidth.Value > 0)
                    writer.AddStyleAttribute("width", FieldWidth.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }
        }

        protected virtual void RenderRightContainerEnd(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        /// <summary>
        /// Sets the alignment styles and the text on the right label, then renders it. The Label
        /// writes Text as markup, so the text has to arrive already HTML-encoded.
        /// </summary>
        protected void RenderRightLabel(HtmlTextWriter writer, string text)
        {
            switch (FieldAlign)
            {
                case FieldAlignment.Center:
                    _rightLabel.Style.Add("text-align", "center");
                    _rightLabel.Style.Add("margin-right", "auto");
                    _rightLabel.Style.Add("margin-left", "auto");
                    break;
                case FieldAlignment.Right:
                    _rightLabel.Style.Add("text-align", "right");
                    _rightLabel.Style.Add("float", "right");
                    break;
                case FieldAlignment.Left:
                default:
                    _rightLabel.Style.Add("text-align", "left");
                    _rightLabel.Style.Add("float", "left");
                    break;
            }

            _rightLabel.Text = text;
            _rightLabel.CssClass = "EWC__LabelMode";
            _rightLabel.RenderControl(writer);
        }

        protected virtual void RenderLeftLabel(HtmlTextWriter writer)
        {
            // The class follows ErrorMode at render time, matching the error styles that the
            // subclasses' blur scripts restore.
            if (ErrorMode)
                _leftLabel.CssClass = "EWC__ErrorLabel";
            else
                _leftLabel.CssClass = "EWC__Label";
            _leftLabel.RenderControl(writer);
        }

        /// <summary>
        /// Opens the left container, renders the label and closes it, so the right container that
        /// follows becomes the sibling cell or div.
        /// </summary>
        protected virtual void RenderLeftSide(HtmlTextWriter writer)
        {
            RenderLeftContainerBegin(writer);
            RenderLeftLabel(writer);
            RenderLeftContainerEnd(writer);
        }

        #endregion


    }
}
