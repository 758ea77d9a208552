<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.CustomerInformation.CustomerCommunicationRecord.CommunicationRecord" %>
<form id="form1" runat="server"></form>
