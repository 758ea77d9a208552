<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.FunctionApplication" %>
<form id="form1" runat="server"></form>
