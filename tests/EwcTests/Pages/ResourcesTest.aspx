<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Resources</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <ewc:EnhancedTextBox ID="Box" runat="server" LabelText="Box" />
    <ewc:EnhancedCalendar ID="Calendar" runat="server" LabelText="Date" />
</form>
</body>
</html>
