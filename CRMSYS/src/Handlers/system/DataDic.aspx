<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.system.DataDic" %>
<form id="form1" runat="server"></form>
