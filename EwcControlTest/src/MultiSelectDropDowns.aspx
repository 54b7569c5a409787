<%@ Page Title="MultiSelectDropDown" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="MultiSelectDropDowns.aspx.cs" Inherits="EwcControlTest.MultiSelectDropDowns" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>MultiSelectDropDown</h2>
    <asp:UpdatePanel ID="UpdatePanel" runat="server">
        <ContentTemplate>
            <ewc:MultiSelectDropDown ID="MultiSelectDropDown1" runat="server" LabelText="Markup items, posts back" LabelWidth="200px" FieldWidth="220px" AutoPostBack="true" OnSelectedIndexChanged="ddlMultiSelect_SelectedIndexChanged">
                <asp:ListItem Text="Item 1" Value="1" />
                <asp:ListItem Text="Item 2" Value="2" />
                <asp:ListItem Text="Item 3" Value="3" />
                <asp:ListItem Text="Item 4" Value="4" />
                <asp:ListItem Text="Item 5" Value="5" />
            </ewc:MultiSelectDropDown>
            <ewc:MultiSelectDropDown ID="MultiSelectDropDown2" runat="server" LabelText="Bound, 1 and 3 preset, posts back" LabelWidth="200px" FieldWidth="220px" AutoPostBack="true" OnSelectedIndexChanged="ddlMultiSelect_SelectedIndexChanged" />
            <ewc:MultiSelectDropDown ID="MultiSelectDropDown3" runat="server" LabelText="Bound, 3 and 5 preset" LabelWidth="200px" FieldWidth="220px" />
            <ewc:MultiSelectDropDown ID="MultiSelectDropDown4" runat="server" LabelText="Label mode, 2 and 3 selected" LabelWidth="200px" FieldWidth="220px" LabelMode="true">
                <asp:ListItem Text="Item 1" Value="1" />
                <asp:ListItem Text="Item 2" Value="2" Selected="True" />
                <asp:ListItem Text="Item 3" Value="3" Selected="True" />
            </ewc:MultiSelectDropDown>
            <ewc:MultiSelectDropDown ID="MultiSelectDropDown5" runat="server" LabelText="Bound, 2 preset, narrow" LabelWidth="200px" FieldWidth="120px" />
            <ewc:MultiSelectDropDown ID="MultiSelectDropDown6" runat="server" LabelText="Disabled, 1 selected" LabelWidth="200px" FieldWidth="220px" Enabled="false">
                <asp:ListItem Text="Item 1" Value="1" Selected="True" />
                <asp:ListItem Text="Item 2" Value="2" />
            </ewc:MultiSelectDropDown>
            <asp:Label ID="lblResults1" runat="server" CssClass="results" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
