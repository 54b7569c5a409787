<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Missing trigger</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <ewc:ModalProgressPanel ID="Panel" runat="server">
        <Triggers><ewc:ModalTrigger ControlId="NoSuchButton" /></Triggers>
        <ProgressTemplate>Working</ProgressTemplate>
    </ewc:ModalProgressPanel>
</form>
</body>
</html>
