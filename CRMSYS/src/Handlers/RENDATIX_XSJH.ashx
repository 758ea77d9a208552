<%@ WebHandler Language="C#" Class="CRMSYS.Handlers.RENDATIX_XSJH" %>
