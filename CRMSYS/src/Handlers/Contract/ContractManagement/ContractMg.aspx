<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Contract.ContractManagement.ContractMg" %>
<form id="form1" runat="server"></form>
