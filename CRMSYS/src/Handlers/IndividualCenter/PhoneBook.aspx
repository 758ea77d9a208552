<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.IndividualCenter.PhoneBook" %>
<form id="form1" runat="server"></form>
