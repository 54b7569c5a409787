<%@ Page Title="Enhanced Web Controls" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="EwcControlTest.Default" %>
<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Demo pages</h2>
    <ul class="demoList">
        <li><a href="EnhancedTextBoxes.aspx">EnhancedTextBox</a>: a labeled text box with empty message, phone mode, multi-line, label and error modes and auto post-back.</li>
        <li><a href="EnhancedDropDowns.aspx">EnhancedDropDown</a>: a labeled drop-down list of the US states with a default row.</li>
        <li><a href="EnhancedCheckBoxes.aspx">EnhancedCheckBox</a>: a labeled check box with a description that reports its state.</li>
        <li><a href="EnhancedCalendars.aspx">EnhancedCalendar</a>: a labeled date box with a pop-up month calendar.</li>
        <li><a href="MultiSelectDropDowns.aspx">MultiSelectDropDown</a>: a labeled drop-down whose items are ticked with check boxes.</li>
        <li><a href="PopUpPanels.aspx">PopUpPanel</a>: a layered panel that can be hidden and toggled.</li>
        <li><a href="ModalProgressPanels.aspx">ModalProgressPanel</a>: a modal message shown while a slow asynchronous post-back runs.</li>
        <li><a href="NavBars.aspx">NavBar</a>: menu bars with drop-downs that report the clicked item.</li>
    </ul>
</asp:Content>
