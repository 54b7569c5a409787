<%@ Page Title="PopUpPanels" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="PopUpPanels.aspx.cs" Inherits="EwcControlTest.PopUpPanels" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>PopUpPanel</h2>
    <asp:UpdatePanel ID="updatePanel1" runat="server">
        <ContentTemplate>
            <p>
                <asp:LinkButton ID="LinkButton1" runat="server" Text="Hide" OnClick="HidePanel" />
                |
                <asp:LinkButton ID="LinkButton2" runat="server" Text="Toggle" OnClick="TogglePanel" />
            </p>
            <ewc:PopUpPanel ID="PopUpPanel1" runat="server" style="width: 320px;" HeaderBackgroundCssClass="PopUpPanelHeader" ContentBackgroundCssClass="PopUpPanelContent" FooterBackgroundCssClass="PopUpPanelFooter" HorizontalRelativePosition="20px" VerticalRelativePosition="10px" PopupZIndex="50">
                <strong>A layered panel</strong>
                <p>This content sits in a panel laid over the page. Hide it, or toggle it back.</p>
            </ewc:PopUpPanel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
