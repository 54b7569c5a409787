<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Calendar OnKeyUp</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <ewc:EnhancedCalendar ID="Calendar" runat="server" LabelText="Date" AutoPostBackMode="OnKeyUp" />
</form>
</body>
</html>
