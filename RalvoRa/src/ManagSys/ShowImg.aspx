<%@ Page language="c#" Codebehind="ShowImg.aspx.cs" AutoEventWireup="false" Inherits="RalvoRa.ManagSys.ShowImg" %>
