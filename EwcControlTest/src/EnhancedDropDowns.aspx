<%@ Page Title="EnhancedDropDown" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="EnhancedDropDowns.aspx.cs" Inherits="EwcControlTest.EnhancedDropDowns" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>EnhancedDropDown</h2>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <ewc:EnhancedDropDown ID="EnhancedDropDown1" runat="server" LabelText="State (NE preset)" LabelWidth="160px" FieldWidth="200px" />
            <ewc:EnhancedDropDown ID="EnhancedDropDown2" runat="server" LabelText="State (label mode)" LabelWidth="160px" FieldWidth="200px" LabelMode="true" />
            <ewc:EnhancedDropDown ID="EnhancedDropDown5" runat="server" LabelText="Items in markup" LabelWidth="160px" FieldWidth="200px">
                <asp:ListItem Text="Red" Value="R" />
                <asp:ListItem Text="Green" Value="G" />
                <asp:ListItem Text="Blue" Value="B" />
            </ewc:EnhancedDropDown>
            <ewc:EnhancedDropDown ID="EnhancedDropDown4" runat="server" LabelText="State (error mode)" LabelWidth="160px" FieldWidth="200px" ErrorMode="true" />
            <ewc:EnhancedDropDown ID="EnhancedDropDown3" runat="server" LabelText="Choose a state" LabelWidth="160px" FieldWidth="200px" AutoPostBack="true" OnSelectedIndexChanged="SelectedIndexChanged" />
            <asp:Label ID="lblResults1" runat="server" CssClass="results" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
