<%@ Control Language="C#" Inherits="BTDataEntryControl" %>
<%@ Register Src="~/PromptControl.ascx" TagPrefix="bt" TagName="Prompt" %>
<%@ Register Src="~/QueryPromptsControl.ascx" TagPrefix="bt" TagName="QueryPrompts" %>
<%@ Register Src="~/SubstringControl.ascx" TagPrefix="bt" TagName="Substrings" %>
<%@ Register Src="~/TextDatabaseControl.ascx" TagPrefix="bt" TagName="TextDatabase" %>
<%@ Register Src="~/DatabaseOptionsControl.ascx" TagPrefix="bt" TagName="DatabaseOptions" %>
<%@ Register Src="~/CopyControlPanel.ascx" TagPrefix="bt" TagName="Copies" %>
<%@ Register Src="~/PreviewControl.ascx" TagPrefix="bt" TagName="Preview" %>
<%@ Register Src="~/PrintingControl.ascx" TagPrefix="bt" TagName="Printing" %>
<asp:Label ID="lblDemoMode" runat="server" CssClass="demo" Text="Demo mode" Visible="false" />
<asp:PlaceHolder ID="runtimePlaceHolder" runat="server" />
<h2><asp:Label ID="lblFileName" runat="server" /></h2>
<div class="error"><asp:Label ID="lblPrintSelError" runat="server" /></div>
<div class="info"><asp:Label ID="lblPrintSelInfo" runat="server" /></div>
<asp:HiddenField ID="hfPrintSelErrorForClientSide" runat="server" />
<asp:HiddenField ID="hfPrintSelInfoForClientSide" runat="server" />
<bt:Prompt ID="promptControl" runat="server" ErrorURL="Error.aspx" />
<bt:QueryPrompts ID="queryPromptsControl" runat="server" ErrorURL="Error.aspx" />
<bt:Substrings ID="substringControl" runat="server" ErrorURL="Error.aspx" />
<bt:TextDatabase ID="textDatabaseControl" runat="server" ErrorURL="Error.aspx" />
<bt:DatabaseOptions ID="databaseOptionsControl" runat="server" ErrorURL="Error.aspx" />
<bt:Copies ID="copyControlPanel" runat="server" />
<bt:Preview ID="previewControl" runat="server" ErrorURL="Error.aspx" />
<bt:Printing ID="printingControl" runat="server" ErrorURL="Error.aspx" />
<asp:Button ID="btnReturn" runat="server" Text="Return" OnClick="btnReturn_Click" />
<asp:Label ID="lblMobileSeparator" runat="server" />
