<%@ Page Language="C#" Inherits="Error" %>
<html>
<head runat="server"><title></title><link rel="stylesheet" type="text/css" href="site.css" /></head>
<body>
<form id="form1" runat="server">
  <div id="divAdmin" runat="server" class="admin"><asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="BTAdmin.aspx">Site administration</asp:HyperLink></div>
  <asp:Label ID="lblDemoMode" runat="server" CssClass="demo" Text="Demo mode" Visible="false" />
  <h2><asp:Label ID="Label2" runat="server" Text="An error occurred" /></h2>
  <div class="error"><asp:Label ID="lblErrorText" runat="server" /></div>
  <asp:HyperLink ID="hlReturn" runat="server" NavigateUrl="BTFormatSelect.aspx">Return to the formats</asp:HyperLink>
  <div class="footer">Version <asp:Label ID="lblVersion" runat="server" /></div>
</form>
</body>
</html>
