<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.ServiceManagement_Z.ServiceManagement" %>
<form id="form1" runat="server"></form>
