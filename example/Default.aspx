<%@ Page Language="C#" %>
<%@ Register TagPrefix="hte" Namespace="WebHtmlEdit" Assembly="WebHtmlEdit" %>
<html>
<head><title>WebHtmlEdit example</title></head>
<body>
	<form runat="server">
		<hte:HtmlEdit id="Editor1" runat="server" ColorTheme="Blue" Text="<p>Hello, <b>world</b>!</p>" />
		<input type="submit" value="Submit">
	</form>
</body>
</html>
