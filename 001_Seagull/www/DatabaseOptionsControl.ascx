<%@ Control Language="C#" Inherits="DatabaseOptionsControl" %>
<div id="divQuantityControl" runat="server" class="panel"><h3>Database options</h3>
  <asp:CheckBox ID="chkUseDatabase" runat="server" Text="Use database" Checked="true" />
  <asp:Label ID="lblRecordRange" runat="server" Text="Records:" /> <input id="txtRecordRange" runat="server" type="text" /></div>
