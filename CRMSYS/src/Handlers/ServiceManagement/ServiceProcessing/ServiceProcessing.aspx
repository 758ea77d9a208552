<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.ServiceManagement.ServiceProcessing.ServiceProcessing" %>
<form id="form1" runat="server"></form>
