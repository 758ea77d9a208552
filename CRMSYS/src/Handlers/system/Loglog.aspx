<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.Loglog" %>
<form id="form1" runat="server"></form>
