<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.GongGao" %>
<form id="form1" runat="server"></form>
