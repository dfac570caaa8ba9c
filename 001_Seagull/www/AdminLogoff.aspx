<%@ Page Language="C#" Inherits="AdminLogoff" %>
<html><head><title>Logged off</title></head>
<body>You have left site administration. <a href="BTFormatSelect.aspx">Return to the formats</a></body></html>
