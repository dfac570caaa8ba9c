<%@ Control Language="C#" Inherits="BTASPFormatSelectControl" %>
<asp:Label ID="lblDemoMode" runat="server" CssClass="demo" Text="Demo mode" Visible="false" />
<div class="search">Search: <asp:TextBox ID="txtSearch" runat="server" /> <input type="submit" value="Search" />
  <asp:HyperLink ID="hlUnFilter" runat="server">Show all</asp:HyperLink></div>
<div id="divPageNumsTop" runat="server" class="pages"><asp:PlaceHolder ID="plcPageNumsTop" runat="server" /></div>
<asp:Panel ID="previewPanel" runat="server"><table id="tblPreviews" runat="server"></table></asp:Panel>
<div id="divCount" runat="server" class="count">Formats <asp:Label ID="lblStartNum" runat="server" /> to <asp:Label ID="lblEndNum" runat="server" /> of <asp:Label ID="lblTotal" runat="server" /></div>
<div class="pages"><asp:PlaceHolder ID="plcPageNums" runat="server" /></div>
