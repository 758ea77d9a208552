<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.user" %>
<form id="form1" runat="server"></form>
