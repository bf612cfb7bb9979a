<%@ Page language="c#" AutoEventWireup="false" Inherits="familie._default" %>
