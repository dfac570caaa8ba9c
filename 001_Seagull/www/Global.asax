<%@ Application Language="C#" Inherits="ASP.Globals" %>
