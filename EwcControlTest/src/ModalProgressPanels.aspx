<%@ Page Title="ModalProgressPanel" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="ModalProgressPanels.aspx.cs" Inherits="EwcControlTest.ModalProgressPanels" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>ModalProgressPanel</h2>
    <p>Each link's handler takes five seconds. The links marked as triggers cover the page with their panel's message while they run.</p>
    <asp:UpdatePanel ID="updatePanel1" runat="server">
        <ContentTemplate>
            <p><asp:LinkButton ID="btnToggle" runat="server" OnClick="togglePanels" Text="Hide / show the test items" /></p>
            <asp:Panel ID="pnlItems" runat="server">
                <ewc:ModalProgressPanel ID="ModalProgressPanel1" runat="server">
                    <Triggers>
                        <ewc:ModalTrigger ControlId="LinkButton1" />
                        <ewc:ModalTrigger ControlId="ddlTestDropDown" />
                    </Triggers>
                    <ProgressTemplate>Panel 1: please wait while the server works...</ProgressTemplate>
                </ewc:ModalProgressPanel>
                <p>
                    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="TestPanel1_Click" Text="Update label 1 (shows panel 1)" /> |
                    <asp:LinkButton ID="LinkButton2" runat="server" OnClick="TestPanel1_Click" Text="Update label 1 (no panel)" />
                    &nbsp;Label 1: <asp:Label ID="Label1" runat="server" />
                </p>
                <ewc:EnhancedDropDown ID="ddlTestDropDown" runat="server" LabelText="Change me (shows panel 1)" LabelWidth="200px" FieldWidth="160px" AutoPostBack="true" OnSelectedIndexChanged="ddlTestDropDown_ChangeIndex">
                    <asp:ListItem Text="First" Value="1" />
                    <asp:ListItem Text="Second" Value="2" />
                    <asp:ListItem Text="Third" Value="3" />
                </ewc:EnhancedDropDown>
                <ewc:ModalProgressPanel ID="ModalProgressPanel2" runat="server">
                    <Triggers>
                        <ewc:ModalTrigger ControlId="LinkButton3" />
                    </Triggers>
                    <ProgressTemplate>Panel 2: the second panel is working...</ProgressTemplate>
                </ewc:ModalProgressPanel>
                <p style="clear: both;">
                    <asp:LinkButton ID="LinkButton3" runat="server" OnClick="TestPanel2_Click" Text="Update label 2 (shows panel 2)" /> |
                    <asp:LinkButton ID="LinkButton4" runat="server" OnClick="TestPanel2_Click" Text="Update label 2 (no panel)" />
                    &nbsp;Label 2: <asp:Label ID="Label2" runat="server" />
                </p>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
