<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.ServiceManagement.ServiceArchive.ServiceArchive" %>
<form id="form1" runat="server"></form>
