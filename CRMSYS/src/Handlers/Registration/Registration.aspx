<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Registration.Registration" %>
<form id="form1" runat="server"></form>
