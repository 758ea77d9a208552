<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.SetInfo" %>
<form id="form1" runat="server"></form>
