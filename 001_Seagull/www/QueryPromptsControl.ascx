<%@ Control Language="C#" Inherits="QueryPromptsControl" %>
<div id="divQueryPrompts" runat="server" class="panel"><h3>Query prompts</h3><asp:PlaceHolder ID="xmlSpot" runat="server" /></div>
