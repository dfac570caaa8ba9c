<%@ Control Language="C#" Inherits="PromptControl" %>
<div id="divPrompt" runat="server" class="panel"><h3>Data entry</h3><asp:PlaceHolder ID="xmlSpot" runat="server" /></div>
