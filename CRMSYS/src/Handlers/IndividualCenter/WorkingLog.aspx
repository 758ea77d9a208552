<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.IndividualCenter.WorkingLog" %>
<form id="form1" runat="server"></form>
