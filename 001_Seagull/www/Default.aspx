<%@ Page Language="C#" Inherits="_Default" MaintainScrollPositionOnPostback="true" %>
<%@ Register Src="~/BTDataEntryControl.ascx" TagPrefix="bt" TagName="DataEntry" %>
<html>
<head runat="server"><title></title><link rel="stylesheet" type="text/css" href="site.css" /></head>
<body>
<form id="form1" runat="server">
  <div id="divAdmin" runat="server" class="admin"><a href="BTAdmin.aspx">Site administration</a></div>
  <bt:DataEntry ID="dataEntry" runat="server" ErrorURL="Error.aspx" />
  <div class="footer">Version <asp:Label ID="lblVersion" runat="server" /></div>
</form>
</body>
</html>
