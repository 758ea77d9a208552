<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.Clound" %>
<form id="form1" runat="server"></form>
