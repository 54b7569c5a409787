<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Scratchpad.aspx.cs" Inherits="EwcControlTest.Scratchpad" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Scratchpad</title>
    <link href="Site.css" type="text/css" rel="stylesheet" />
</head>
<body>
    <form id="form1" runat="server">
    <ewc:NavBar ID="ImqNavBar" runat="server" RenderAsLinks="true" />
    </form>
</body>
</html>
