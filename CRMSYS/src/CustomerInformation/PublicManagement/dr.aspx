<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.CustomerInformation.PublicManagement.dr" %>
<head runat="server"><script>function Error(){} function OK(){} function ShiBai(){} function TypeError(){} function CuoWu(){} function ShangChuan(){}</script></head>
<form id="form1" runat="server"><asp:ScriptManager ID="ScriptManager1" runat="server" /><asp:FileUpload ID="FileUpload1" runat="server" /><asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="ImageButton2_Click" /></form>
