<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.ServiceManagement.ServiceCreation.ServiceCreation" %>
<form id="form1" runat="server"></form>
