<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.cloudSave" %>
<form id="form1" runat="server"></form>
