<%@ Page Title="EnhancedCalendar" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="EnhancedCalendars.aspx.cs" Inherits="EwcControlTest.EnhancedCalendars" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>EnhancedCalendar</h2>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <ewc:EnhancedCalendar ID="EnhancedCalendar1" runat="server" LabelText="Weeks start on Monday" CalendarFirstDayOfWeek="Monday" LabelWidth="240px" FieldWidth="160px" />
            <ewc:EnhancedCalendar ID="EnhancedCalendar2" runat="server" LabelText="Pops up to the top right" CalendarPopupPosition="TopRight" LabelWidth="240px" FieldWidth="160px" />
            <ewc:EnhancedCalendar ID="EnhancedCalendar3" runat="server" LabelText="Format yyyy-MM-dd" CalendarFormatOverride="yyyy-MM-dd" LabelWidth="240px" FieldWidth="160px" />
            <ewc:EnhancedCalendar ID="EnhancedCalendar4" runat="server" LabelText="Label mode (read only)" LabelMode="true" Text="01/15/2024" LabelWidth="240px" FieldWidth="160px" />
            <ewc:EnhancedCalendar ID="EnhancedCalendar5" runat="server" LabelText="Posts back when a day is picked" AutoPostBackMode="Normal" OnTextChanged="TextChangedHandler" LabelWidth="240px" FieldWidth="160px" />
            <asp:Label ID="lblResults1" runat="server" CssClass="results" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
