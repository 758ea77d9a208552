<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Contract.ContractManagement.ContractManagement" %>
<form id="form1" runat="server"></form>
