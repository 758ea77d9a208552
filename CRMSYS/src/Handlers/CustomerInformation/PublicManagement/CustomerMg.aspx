<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.CustomerInformation.PublicManagement.PublicMg" %>
<form id="form1" runat="server"></form>
