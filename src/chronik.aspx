<%@ Page language="c#" AutoEventWireup="false" Inherits="familie.Chronik" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
<HEAD>
<title>Chronik</title>
<LINK href="familie.css" type="text/css" rel="stylesheet">
</HEAD>
<body>
</body>
</HTML>
