<%@ Page Title="EnhancedTextBox" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="EnhancedTextBoxes.aspx.cs" Inherits="EwcControlTest.EnhancedTextBoxes" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>EnhancedTextBox</h2>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <ewc:EnhancedTextBox ID="EnhancedTextBox1" runat="server" LabelText="Empty message" EmptyMessage="Type your name here" />
            <ewc:EnhancedTextBox ID="EnhancedTextBox2" runat="server" LabelText="Phone mode" PhoneMode="true" EmptyMessage="Digits only" />
            <ewc:EnhancedTextBox ID="EnhancedTextBox3" runat="server" LabelText="Multi-line, 60px high" TextMode="MultiLine" TextAreaHeight="60px" />
            <ewc:EnhancedTextBox ID="EnhancedTextBox4" runat="server" LabelText="Label mode" LabelMode="true" Text="Read-only text shown as a label" />
            <ewc:EnhancedTextBox ID="EnhancedTextBox5" runat="server" LabelText="Error mode" ErrorMode="true" EmptyMessage="This field is required" />
            <ewc:EnhancedTextBox ID="EnhancedTextBox6" runat="server" LabelText="Field aligned right" FieldAlign="Right" Text="Right" />
            <ewc:EnhancedTextBox ID="EnhancedTextBox8" runat="server" LabelText="Label on top, field centered" LabelPosition="Top" FieldAlign="Center" Text="Center" />
            <div style="clear: both;">
                <ewc:EnhancedTextBox ID="EnhancedTextBox7" runat="server" LabelText="Table mode, tooltip" RenderInTableMode="true" ToolTip="Rendered as a table row" />
            </div>
            <ewc:EnhancedTextBox ID="txtTestBox1" runat="server" LabelText="Post back on change" EmptyMessage="Type, then leave the box" AutoPostBackMode="Normal" OnTextChanged="TestAutoPostBackNormal" />
            <asp:Label ID="lblResults1" runat="server" CssClass="results" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel2" runat="server" UpdateMode="Conditional" ChildrenAsTriggers="false">
        <ContentTemplate>
            <ewc:EnhancedTextBox ID="txtTestBox2" runat="server" LabelText="Post back on key up" EmptyMessage="Type, then pause" AutoPostBackMode="OnKeyUp" OnTextChanged="TestAutoPostBackOnKeyUp" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="UpdatePanel3" runat="server" UpdateMode="Conditional">
        <Triggers>
            <asp:AsyncPostBackTrigger ControlID="txtTestBox2" EventName="TextChanged" />
        </Triggers>
        <ContentTemplate>
            <asp:Label ID="lblResults2" runat="server" CssClass="results" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
