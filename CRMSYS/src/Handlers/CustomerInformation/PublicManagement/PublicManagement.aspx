<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.CustomerInformation.PublicManagement.PublicManagement" %>
<form id="form1" runat="server"></form>
