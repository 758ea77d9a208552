<%@ Page Language="C#" AutoEventWireup="true" Inherits="CRMSYS.Handlers.CheckCode" %>
