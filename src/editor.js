// WebHtmlEdit editing core: the functions that the markup of HtmlEdit calls.
// id is the control's UniqueID: <id>_message is the editing frame, <id>_NMH the textarea
// holding the HTML, <id>_im1 and <id>_im2 the Normal and HTML tab images.

function GetFrame(id)
{
	return document.getElementById(id + '_message');
}

function GetFrameDocument(id)
{
	return GetFrame(id).contentWindow.document;
}

function IsHTMLView(id)
{
	return document.getElementById(id + '_NMH').style.display != 'none';
}

// The current HTML: from the frame in the Normal view, from the textarea in the HTML view.
function GetHTML(id)
{
	return IsHTMLView(id) ? document.getElementById(id + '_NMH').value : GetFrameDocument(id).body.innerHTML;
}

function InitText(id)
{
	var doc = GetFrameDocument(id);
	doc.designMode = 'on';
	doc.body.innerHTML = document.getElementById(id + '_NMH').value;
}

function FormatText(id, command, value)
{
	var frame = GetFrame(id).contentWindow;
	frame.focus();
	frame.document.execCommand(command, false, value);
}

function ShowHTML(id)
{
	document.getElementById(id + '_NMH').value = GetFrameDocument(id).body.innerHTML;
	SwitchView(id, true);
}

function ShowNormal(id)
{
	GetFrameDocument(id).body.innerHTML = document.getElementById(id + '_NMH').value;
	SwitchView(id, false);
}

function SwitchView(id, html)
{
	GetFrame(id).style.display = html ? 'none' : '';
	document.getElementById(id + '_NMH').style.display = html ? '' : 'none';
	document.getElementById(id + '_im1').style.display = html ? 'none' : '';
	document.getElementById(id + '_im2').style.display = html ? '' : 'none';
}

// The form's on-submit statement: posts the HTML with < and > written as &lt; and &gt;,
// which pass the server's request validation and which OnInit turns back.
function BeforeSubmit(id)
{
	var html = GetHTML(id);
	document.getElementById(id + '_NMH').value = html.replace(/</g, '&lt;').replace(/>/g, '&gt;');
}
