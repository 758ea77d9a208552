<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.control" %>
<form id="form1" runat="server"></form>
