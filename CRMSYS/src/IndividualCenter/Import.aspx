<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.IndividualCenter.Import" %>
<head runat="server"><script>function Error(){} function OK(){} function ShiBai(){} function TypeError(){} function CuoWu(){} function ShangChuan(){}</script></head>
<form id="form1" runat="server"><asp:ScriptManager ID="ScriptManager1" runat="server" /><asp:FileUpload ID="FileUpload1" runat="server" /><select id="ss" runat="server"><option value="0">0</option><option value="1">1</option></select><asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="ImageButton2_Click" /></form>
