<%@ Page Language="C#" Inherits="BTAdmin" %>
<%@ Register Src="~/Admin.ascx" TagPrefix="bt" TagName="Admin" %>
<html>
<head runat="server"><title></title><link rel="stylesheet" type="text/css" href="site.css" />
<script type="text/javascript" src="javascript/Admin.js"></script></head>
<body>
<form id="form1" runat="server">
  <h2><asp:Label ID="lblAdminTitle" runat="server" Text="Site administration" /></h2>
  <asp:Label ID="lblDemoMode" runat="server" CssClass="demo" Text="Demo mode" Visible="false" />
  <bt:Admin ID="adminControl" runat="server" LeaveURL="BTFormatSelect.aspx" ErrorURL="Error.aspx" />
  <div class="footer">Version <asp:Label ID="lblVersion" runat="server" /></div>
</form>
</body>
</html>
