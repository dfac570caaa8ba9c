<%@ Control Language="C#" Inherits="BTASPAdminControl" %>
<div id="divLockedError" runat="server" class="error" visible="false">Another administrator is using this page. Try again later.
  <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="BTFormatSelect.aspx">Return to the formats</asp:HyperLink></div>
<noscript><asp:Label ID="lblNoScriptError" runat="server" Text="Switching tabs needs JavaScript." /></noscript>
<div id="tabContent" runat="server">
  <div class="tabs">
    <span id="tab0" runat="server" class="tab current" onclick="SwitchTab(0);">General</span>
    <span id="tab1" runat="server" class="tab unselected" onclick="SwitchTab(1);">Format selection</span>
    <span id="tab2" runat="server" class="tab unselected" onclick="SwitchTab(2);">Printing</span>
  </div>
  <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
    <asp:View ID="vwGeneral" runat="server"><table>
      <tr><td>Format folder</td><td><asp:TextBox ID="txtResourceFolder" runat="server" /></td></tr>
      <tr><td>Session folder</td><td><asp:TextBox ID="txtSessionPath" runat="server" /></td></tr>
      <tr><td>Preview file name</td><td><asp:TextBox ID="txtPreviewName" runat="server" /></td></tr>
      <tr><td>Print file name</td><td><asp:TextBox ID="txtPrintName" runat="server" /></td></tr>
      <tr><td>PDF file name</td><td><asp:TextBox ID="txtPDFName" runat="server" /></td></tr>
      <tr><td>Image type</td><td><asp:DropDownList ID="lstImageType" runat="server"><asp:ListItem Value="JPG" /><asp:ListItem Value="BMP" /></asp:DropDownList></td></tr>
      <tr><td>Image colors</td><td><asp:DropDownList ID="lstImageColors" runat="server"><asp:ListItem Value="0" Text="Monochrome" />
        <asp:ListItem Value="1" Text="16 colors" /><asp:ListItem Value="2" Text="256 colors" /><asp:ListItem Value="4" Text="True color" /></asp:DropDownList>
        <asp:Button ID="btnReloadImages" runat="server" Text="Reload images" /></td></tr>
      <tr><td colspan="2"><div id="divReloadedImages" runat="server">The images were reloaded.</div></td></tr>
      <tr><td>Language</td><td><asp:DropDownList ID="lstCulture" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lblBtProcessCaption" runat="server" Text="Label engines" /></td><td><asp:TextBox ID="txtNumBtProcesses" runat="server" />
        <asp:Label ID="lblBtProcessTip" runat="server" Text="(1 to {0})" /></td></tr>
    </table></asp:View>
    <asp:View ID="vwFormat" runat="server"><table>
      <tr><td>Preview height</td><td><asp:DropDownList ID="lstPreviewHeight" runat="server"><asp:ListItem Value="AUTO" /><asp:ListItem Value="CUSTOM" /></asp:DropDownList>
        <asp:TextBox ID="txtPreviewHeight" runat="server" /></td></tr>
      <tr><td>Preview width</td><td><asp:DropDownList ID="lstPreviewWidth" runat="server"><asp:ListItem Value="AUTO" /><asp:ListItem Value="CUSTOM" /></asp:DropDownList>
        <asp:TextBox ID="txtPreviewWidth" runat="server" /></td></tr>
      <tr><td>Layout</td><td><asp:DropDownList ID="lstLayout" runat="server"><asp:ListItem Value="FREE" /><asp:ListItem Value="STATIC" /></asp:DropDownList>
        Columns <asp:TextBox ID="txtNumColumns" runat="server" /></td></tr>
      <tr><td>Formats per page</td><td><asp:TextBox ID="txtNumPerPage" runat="server" /></td></tr>
      <tr><td colspan="2"><asp:CheckBox ID="chkSaveIfSerialized" runat="server" Text="Save the format after a serialized print" /><br />
        <asp:CheckBox ID="chkSaveIfChanged" runat="server" Text="Save the format when its data changed" /></td></tr>
    </table></asp:View>
    <asp:View ID="vwPrinting" runat="server"><table>
      <tr><td colspan="2">
        <asp:CheckBox ID="chkGraphicalPrompt" runat="server" Text="Data entry form" /><br />
        <asp:CheckBox ID="chkSubstringList" runat="server" Text="Substrings" /><br />
        <asp:CheckBox ID="chkQueryPromptList" runat="server" Text="Query prompts" /><br />
        <asp:CheckBox ID="chkTextDatabase" runat="server" Text="Text database" /><br />
        <asp:CheckBox ID="chkDatabaseOptions" runat="server" Text="Database options" /><br />
        <asp:CheckBox ID="chkPreview" runat="server" Text="Preview" /><br />
        <asp:CheckBox ID="chkCopyControl" runat="server" Text="Copies" /><br />
        <asp:CheckBox ID="chkShowFormatName" runat="server" Text="Show the format name" /><br />
        <asp:CheckBox ID="chkShowConfirmationMessage" runat="server" Text="Confirm before printing" /></td></tr>
      <tr><td><asp:CheckBox ID="chkServer" runat="server" Text="Server printers" /></td><td><div id="divServerPrinters" runat="server"></div></td></tr>
      <tr><td colspan="2"><asp:CheckBox ID="chkAcrobat" runat="server" Text="PDF" /></td></tr>
      <tr><td><asp:CheckBox ID="chkClient" runat="server" Text="Client printers" /></td><td>
        <asp:CheckBox ID="chkLPTPrinting" runat="server" Text="LPT" /> <asp:CheckBox ID="chkCOMPrinting" runat="server" Text="COM" />
        <asp:CheckBox ID="chkTCPPrinting" runat="server" Text="TCP/IP" /></td></tr>
      <tr><td><asp:Label ID="printClientLabel" runat="server" Text="Print client" /></td><td>
        <asp:RadioButtonList ID="printClientList" runat="server"><asp:ListItem Value="Auto" /><asp:ListItem Value="ActiveX" /><asp:ListItem Value="Java" /></asp:RadioButtonList></td></tr>
      <tr><td><asp:Label ID="printerModelsLabel" runat="server" Text="Client models" /></td><td><div id="divClientPrinters" runat="server"></div></td></tr>
      <tr><td>Compatible models</td><td><asp:ListBox ID="lstCompatibleModels" runat="server" /><br />
        Allow: <textarea id="txtAllowModels" runat="server"></textarea> Never allow: <textarea id="txtNeverAllowModels" runat="server"></textarea></td></tr>
    </table></asp:View>
  </asp:MultiView>
  <asp:Button ID="btnLeaveSave" runat="server" Text="Save and return" />
  <asp:HyperLink ID="hlLeaveNoSave" runat="server" NavigateUrl="BTAdmin.aspx?leave=1">Return without saving</asp:HyperLink>
  <asp:HiddenField ID="hfTabNum" runat="server" /><asp:HiddenField ID="hfLastTabNum" runat="server" /><asp:HiddenField ID="hfCompatiblePrinters" runat="server" />
</div>
