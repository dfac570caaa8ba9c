<%@ Control Language="C#" Inherits="SubstringControl" %>
<div class="panel"><h3><asp:Label ID="Label3" runat="server" Text="Substrings" /></h3><table id="tblSubStrings" runat="server"></table></div>
