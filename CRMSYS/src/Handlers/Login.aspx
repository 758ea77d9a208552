<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Login" %>
<form id="form1" runat="server"></form>
