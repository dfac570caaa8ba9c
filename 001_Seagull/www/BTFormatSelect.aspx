<%@ Page Language="C#" Inherits="BTFormatSelect" %>
<%@ Register Src="~/FormatSelect.ascx" TagPrefix="bt" TagName="FormatSelect" %>
<html>
<head runat="server"><title></title><link rel="stylesheet" type="text/css" href="site.css" /></head>
<body>
<form id="form1" runat="server">
  <div id="divAdmin" runat="server" class="admin"><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="BTAdmin.aspx">Site administration</asp:HyperLink></div>
  <bt:FormatSelect ID="formatSelector" runat="server" DataEntryURL="Default.aspx" ErrorURL="Error.aspx" />
  <div class="footer">Version <asp:Label ID="lblVersion" runat="server" /></div>
</form>
</body>
</html>
