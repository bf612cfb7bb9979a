<%@ Page language="c#" AutoEventWireup="false" Inherits="familie.Wohnorte1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
<HEAD>
<title>Wohnorte</title>
<LINK href="familie.css" type="text/css" rel="stylesheet">
</HEAD>
<body>
<asp:Panel id="Panel_Layout" runat="server"></asp:Panel>
</body>
</HTML>
