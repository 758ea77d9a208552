<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.DiaoDu" %>
<form id="form1" runat="server"></form>
