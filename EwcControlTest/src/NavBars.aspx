<%@ Page Title="NavBars" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="NavBars.aspx.cs" Inherits="EwcControlTest.NavBars" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>NavBar</h2>
    <asp:UpdatePanel ID="updatePanel1" runat="server">
        <ContentTemplate>
            <p>Drop-downs right of their menu item, rendered as hyperlinks:</p>
            <ewc:NavBar ID="NavigationBar1" runat="server" DataSource='<%# GetMenuItems() %>' RenderAsLinks="true" DropDownMenuPosition="RightOfMenuItem" DropDownMenuXOffset="4px" DropDownMenuYOffset="6px" />
            <p style="clear: both; padding-top: 12px;">Drop-downs below their menu item, rendered as link buttons that report the clicked item:</p>
            <ewc:NavBar ID="NavigationBar2" runat="server" OnNavBarClicked="NavigationBar2_NavBarClicked" />
            <asp:Label ID="lblResults1" runat="server" CssClass="results" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
