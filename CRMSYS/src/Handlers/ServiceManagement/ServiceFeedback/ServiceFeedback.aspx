<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.ServiceManagement.ServiceFeedback.ServiceFeedback" %>
<form id="form1" runat="server"></form>
