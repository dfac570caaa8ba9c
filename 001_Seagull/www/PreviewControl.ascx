<%@ Control Language="C#" Inherits="PreviewControl" %>
<div id="divImgPreview" runat="server" class="panel"><h3>Preview</h3>
  <input id="btnMin" runat="server" type="button" value="Hide preview" onclick="OnMinimizePreview();" />
  <input id="btnUpdate" runat="server" type="submit" value="Update preview" /><br />
  <img id="imgPreview" runat="server" alt="Preview" /></div>
