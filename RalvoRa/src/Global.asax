<%@ Application Codebehind="Global.asax.cs" Inherits="RalvoRa.Global" %>
