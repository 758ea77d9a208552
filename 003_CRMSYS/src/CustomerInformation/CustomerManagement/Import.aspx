<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.CustomerInformation.CustomerManagement.Import" %>
<head runat="server"><script>function Error(){} function OK(){} function ShiBai(){} function TypeError(){} function CuoWu(){} function ShangChuan(){}</script></head>
<form id="form1" runat="server"><asp:FileUpload ID="FileUpload1" runat="server" /><asp:DropDownList ID="userlist" runat="server" DataTextField="userXM" DataValueField="userName" /><asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="ImageButton2_Click" /></form>
