<%@ Application Inherits="familie.Global" %>
