<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.Registration.CompanyInformation" %>
<form id="form1" runat="server"></form>
