<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.CustomerInformation.Contact.Contact" %>
<form id="form1" runat="server"></form>
