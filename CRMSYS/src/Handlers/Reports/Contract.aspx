<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Reports.Contract" %>
<form id="form1" runat="server"></form>
