/*
 * Shows a modal message while an asynchronous post-back started by one of its triggers runs. The
 * ProgressTemplate content is rendered inside a hidden MessageTemplate div. At PreRender each
 * trigger's ControlId is resolved in the panel's naming container and its ids are filled in. A
 * shared script, registered once through ScriptManager, attaches one beginRequest and one
 * endRequest handler to the PageRequestManager; each panel registers its message and trigger ids
 * with it on every request, so it keeps working after partial updates. On beginRequest from a
 * trigger, or from an element inside one, the script covers the window with a layer that blocks
 * clicks and shows the message centred above it; endRequest hides both.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace EnhancedWebControls
{
    /// <summary>
    /// Covers the page with a modal layer and a message while an asynchronous post-back from one of
    /// its triggers runs.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    [ToolboxData("<{0}:ModalProgressPanel runat=server></{0}:ModalProgressPanel>")]
    public class ModalProgressPanel : CompositeControl
    {
        #region Fields

        private const string _SCRIPT_KEY = "ModalProgressPanelScript";

        private ModalTriggerCollection _triggers;
        private ITemplate _progressTemplate;
        private MessageTemplate _messageTemplate;

        #endregion

        #region Properties

        /// <summary>
        /// The controls whose asynchronous post-backs show this panel, listed by ControlId.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ModalTriggerCollection Triggers
        {
            get
            {
                if (_triggers == null)
                    _triggers = new ModalTriggerCollection();
                return _triggers;
            }
        }

        /// <summary>
        /// The message shown above the modal layer.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public ITemplate ProgressTemplate
        {
            get { return _progressTemplate; }
            set { _progressTemplate = value; }
        }

        #endregion

        #region CreateChildControls

        protected override void CreateChildControls()
        {
            Controls.Clear();

            _messageTemplate = new MessageTemplate();
            _messageTemplate.ID = "Message";
            if (ProgressTemplate != null)
                ProgressTemplate.InstantiateIn(_messageTemplate);
            Controls.Add(_messageTemplate);
        }

        #endregion

        #region PreRender

        protected override void OnPreRender(EventArgs e)
        {
            EnsureChildControls();
            base.OnPreRender(e);

            ResolveTriggers();
            ApplyClientScriptsToPage();
        }

        /// <summary>
        /// Fills each trigger's ids from the control its ControlId names in this panel's naming
        /// container.
        /// </summary>
        private void ResolveTriggers()
        {
            foreach (ModalTrigger trigger in Triggers)
            {
                Control control = NamingContainer.FindControl(trigger.ControlId);
                if (control == null)
                    throw new InvalidOperationException("ModalProgressPanel '" + ID + "': the trigger control '" + trigger.ControlId + "' was not found.");

                trigger.ControlUniqueId = control.UniqueID;
                trigger.ControlClientId = control.ClientID;
            }
        }

        private void ApplyClientScriptsToPage()
        {
            if (DesignMode)
                return;

            if (!Page.ClientScript.IsClientScriptBlockRegistered(GetType(), _SCRIPT_KEY))
            {
                StringBuilder buffer = new StringBuilder();
                buffer.AppendLine("var ModalProgressPanels = window.ModalProgressPanels || {};");
                buffer.AppendLine("function RegisterModalProgressPanel(messageId, triggerIds){");
                buffer.AppendLine("ModalProgressPanels[messageId] = triggerIds;");
                // The handlers are attached only once per page, however often this runs.
                buffer.AppendLine("if (window.ModalProgressPanelAttached) return;");
                buffer.AppendLine("window.ModalProgressPanelAttached = true;");
                buffer.AppendLine("var prm = Sys.WebForms.PageRequestManager.getInstance();");
                buffer.AppendLine("prm.add_beginRequest(ModalProgressPanelBeginRequest);");
                buffer.AppendLine("prm.add_endRequest(ModalProgressPanelEndRequest);");
                buffer.AppendLine("}");

                // Walks up from the element that posts back, so the select inside an
                // EnhancedDropDown counts as the EnhancedDropDown.
                buffer.AppendLine("function ModalProgressPanelBeginRequest(sender, args){");
                buffer.AppendLine("for (var node = args.get_postBackElement(); node; node = node.parentNode){");
                buffer.AppendLine("for (var messageId in ModalProgressPanels){");
                buffer.AppendLine("var message = document.getElementById(messageId);");
                buffer.AppendLine("if (message && node.id && ModalProgressPanels[messageId].indexOf(node.id) >= 0){");
                buffer.AppendLine("ShowModalProgressPanel(message); return; }");
                buffer.AppendLine("}}}");

                buffer.AppendLine("function ShowModalProgressPanel(message){");
                buffer.AppendLine("var layer = document.getElementById('ModalProgressPanelLayer');");
                buffer.AppendLine("if (!layer){");
                buffer.AppendLine("layer = document.createElement('div');");
                buffer.AppendLine("layer.id = 'ModalProgressPanelLayer';");
                buffer.AppendLine("layer.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;z-index:10000;background-color:#000;opacity:0.4;';");
                buffer.AppendLine("document.body.appendChild(layer); }");
                buffer.AppendLine("layer.style.display = 'block';");
                buffer.AppendLine("message.style.cssText = 'display:block;position:fixed;left:50%;top:50%;transform:translate(-50%,-50%);z-index:10001;padding:16px 24px;background-color:#fff;border:1px solid #555;';");
                buffer.AppendLine("window.ModalProgressPanelShown = message.id;");
                buffer.AppendLine("}");

                // The message may have been replaced by the partial update, so it is looked up
                // again by id.
                buffer.AppendLine("function ModalProgressPanelEndRequest(sender, args){");
                buffer.AppendLine("var layer = document.getElementById('ModalProgressPanelLayer');");
                buffer.AppendLine("if (layer) layer.style.display = 'none';");
                buffer.AppendLine("var message = window.ModalProgressPanelShown ? document.getElementById(window.ModalProgressPanelShown) : null;");
                buffer.AppendLine("if (message) message.style.display = 'none';");
                buffer.AppendLine("window.ModalProgressPanelShown = null;");
                buffer.AppendLine("}");

                // Registered through ScriptManager, so the script also reaches the browser on
                // asynchronous UpdatePanel post-backs.
                ScriptManager.RegisterClientScriptBlock(Page, GetType(), _SCRIPT_KEY, buffer.ToString(), true);
            }

            StringBuilder triggerIds = new StringBuilder();
            foreach (ModalTrigger trigger in Triggers)
            {
                if (triggerIds.Length > 0)
                    triggerIds.Append(",");
                triggerIds.Append(WebControlUtilities.EncodeJsString(trigger.ControlClientId));
            }

            ScriptManager.RegisterStartupScript(Page, GetType(), ClientID + "_Register",
                "RegisterModalProgressPanel(\"" + _messageTemplate.ClientID + "\",[" + triggerIds + "]);", true);
        }

        #endregion

        #region Render

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureChildControls();

            _messageTemplate.RenderControl(writer);
        }

        #endregion
    }
}
