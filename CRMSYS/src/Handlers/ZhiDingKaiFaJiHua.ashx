<%@ WebHandler Language="C#" Class="CRMSYS.Handlers.ZhiDingKaiFaJiHua" %>
