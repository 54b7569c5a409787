<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Quoted.EmptyMessage = "Say \"hi\" & 'bye' <now";
        Inside.Visible = Request.QueryString["inside"] != null;
        Shown.LabelMode = IsPostBack;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Text boxes</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <ewc:EnhancedTextBox ID="Quoted" runat="server" LabelText="Quoted" AutoPostBackMode="OnKeyUp" />
    <ewc:EnhancedTextBox ID="Shown" runat="server" LabelText="Shown as a label once posted" />
    <asp:UpdatePanel ID="Panel" runat="server">
        <ContentTemplate>
            <ewc:EnhancedTextBox ID="Inside" runat="server" LabelText="Inside" AutoPostBackMode="OnKeyUp" />
        </ContentTemplate>
    </asp:UpdatePanel>
</form>
</body>
</html>
