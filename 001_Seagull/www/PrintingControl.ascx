<%@ Control Language="C#" Inherits="PrintingControl" %>
<%@ Register Src="~/PrintOptionsControl.ascx" TagPrefix="bt" TagName="PrintOptions" %>
<div class="panel"><h3>Print</h3>
  <asp:Label ID="printerLabel" runat="server" Text="Printer:" />
  <asp:DropDownList ID="lstPrinter" runat="server" OnPreRender="PrinterListControl_PreRender" />
  <bt:PrintOptions ID="_printOptionsControl" runat="server" />
  <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="BtnPrint_Click" OnClientClick="return OnPrintButton();" />
  <asp:HiddenField ID="hfPrinterCode" runat="server" /><asp:HiddenField ID="hfPrintLicense" runat="server" />
  <asp:HiddenField ID="hfUnknown" runat="server" /><asp:HiddenField ID="hfPrintButtonPressed" runat="server" />
  <asp:HiddenField ID="hfLastPrintQueue" runat="server" /><asp:HiddenField ID="hfLastPrinter" runat="server" />
  <asp:HiddenField ID="hfRuntimeDownloadFailed" runat="server" /><asp:HiddenField ID="hfPrintConfirmation" runat="server" />
  <asp:HiddenField ID="hfPDFRedirectURL" runat="server" /></div>
