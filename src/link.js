// WebHtmlEdit hyperlink dialog: the Hyperlink button of HtmlEdit calls OpenLink(id).

function OpenLink(id)
{
	var address = prompt('Enter the link address', 'http://');
	if (address != null && address != '')
		FormatText(id, 'CreateLink', address);
}
