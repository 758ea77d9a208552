<%@ Application Inherits="CRMSYS.Global" Language="C#" %>
