<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.Unit" %>
<form id="form1" runat="server"></form>
