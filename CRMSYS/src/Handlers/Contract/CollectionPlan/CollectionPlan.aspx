<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Contract.CollectionPlan.CollectionPlan" %>
<form id="form1" runat="server"></form>
