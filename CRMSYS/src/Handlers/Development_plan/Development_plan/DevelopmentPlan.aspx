<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Development_plan.Development_plan.DevelopmentPlan" %>
<form id="form1" runat="server"></form>
