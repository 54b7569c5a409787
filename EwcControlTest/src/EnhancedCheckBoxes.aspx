<%@ Page Title="EnhancedCheckBox" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="EnhancedCheckBoxes.aspx.cs" Inherits="EwcControlTest.EnhancedCheckBoxes" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>EnhancedCheckBox</h2>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <ewc:EnhancedCheckBox ID="EnhancedCheckBox1" runat="server" LabelText="Description"
                FieldDescription="FieldDescription: this text sits beside the box (AutoPostBack reports the state)"
                AutoPostBack="true" OnCheckedChanged="CheckChangedHandler" LabelWidth="150px" FieldWidth="420px" />
            <ewc:EnhancedCheckBox ID="EnhancedCheckBox2" runat="server" LabelText="Checked"
                FieldDescription="Checked is set in the markup (AutoPostBack reports the state)" Checked="true"
                AutoPostBack="true" OnCheckedChanged="CheckChangedHandler" LabelWidth="150px" FieldWidth="420px" />
            <ewc:EnhancedCheckBox ID="EnhancedCheckBox3" runat="server" LabelText="LabelMode"
                FieldDescription="LabelMode shows the value as text" LabelMode="true" Checked="true"
                LabelWidth="150px" FieldWidth="420px" />
            <ewc:EnhancedCheckBox ID="EnhancedCheckBox4" runat="server" LabelText="ErrorMode"
                FieldDescription="ErrorMode: the label is red and blur restores the error style" ErrorMode="true"
                LabelWidth="150px" FieldWidth="420px" />
            <ewc:EnhancedCheckBox ID="EnhancedCheckBox5" runat="server" LabelText="No pixel shift"
                FieldDescription="DisableCheckBoxPixelShift keeps the widths as set, even in Internet Explorer"
                DisableCheckBoxPixelShift="true" LabelWidth="150px" FieldWidth="420px" />
            <ewc:EnhancedCheckBox ID="EnhancedCheckBox6" runat="server" LabelText="ToolTip"
                FieldDescription="Hover over the label, the box or this text to see the ToolTip"
                ToolTip="A tooltip shown on the label, the box and the description" LabelWidth="150px" FieldWidth="420px" />
            <asp:Label ID="lblResults1" runat="server" CssClass="results" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
