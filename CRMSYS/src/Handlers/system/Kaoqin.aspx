<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.Kaoqin" %>
<form id="form1" runat="server"></form>
