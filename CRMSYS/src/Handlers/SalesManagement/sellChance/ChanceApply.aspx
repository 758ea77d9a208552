<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.SalesManagement.sellChance.ChanceApply" %>
<form id="form1" runat="server"></form>
