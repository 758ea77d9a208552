<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.CustomerInformation.CustomerManagement.CustomerManagement" %>
<form id="form1" runat="server"></form>
