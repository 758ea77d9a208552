<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.sellChance.sellChance" %>
<form id="form1" runat="server"></form>
