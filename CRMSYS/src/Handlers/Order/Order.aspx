<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Order.Order" %>
<form id="form1" runat="server"></form>
