<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.MessageSMS.SendSMS" %>
<form id="form1" runat="server"></form>
