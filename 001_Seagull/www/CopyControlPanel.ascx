<%@ Control Language="C#" Inherits="CopyControlPanel" %>
<div id="divCopyControl" runat="server" class="panel"><h3>Copies</h3>
  <div id="divNumCopies" runat="server">Identical copies: <input id="txtNumCopies" runat="server" type="text" size="5" /></div>
  <div id="divNumSerializedCopies" runat="server">Serialized labels: <input id="txtNumSerializedCopies" runat="server" type="text" size="5" /></div></div>
