<%@ Control Language="C#" Inherits="PrintOptionsControl" %>
<asp:Panel ID="_printOptionsControlPanel" runat="server"><table>
  <tr id="_printerPortRow" runat="server"><td>Port:</td><td><asp:DropDownList ID="_printerPortList" runat="server" />
    <input id="_newTCPAddressInput" runat="server" type="text" /> : <input id="_newTCPPortInput" runat="server" type="text" size="5" /></td></tr>
  <tr id="_printerQueueRow" runat="server"><td>Queue:</td><td><asp:DropDownList ID="_printerQueueList" runat="server" /></td></tr>
</table></asp:Panel>
