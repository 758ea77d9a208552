<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.CustomerInformation.CustomerCommunicationRecord.CustomerCommunicationRecord_B" %>
<head id="Head1" runat="server"></head>
<form id="UpdateKH" runat="server"></form>
