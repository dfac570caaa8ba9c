<%@ Control Language="C#" Inherits="TextDatabaseControl" %>
<div id="divDB" runat="server" class="panel"><h3><asp:Label ID="Label5" runat="server" Text="Text database" /></h3><table id="tblDatabase" runat="server"></table></div>
