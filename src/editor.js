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

// The current HTML: from the frame in the Normal view, from the textarea in the HTML view.
function GetHTML(id)
{
	var source = document.getElementById(id + '_NMH');
	return source.style.display != 'none' ? source.value : GetFrameDocument(id).body.innerHTML;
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
	// Chromium has no InsertMarquee command and refuses paste to pages: both are done here.
	if (command == 'InsertMarquee')
		WrapSelection(id, 'marquee');
	else if (command == 'paste')
		navigator.clipboard.readText().then(function (text) { frame.document.execCommand('insertText', false, text); });
	else
		frame.document.execCommand(command, false, value);
}

// Puts the selected content of the frame into a new element (an empty one where nothing is selected).
function WrapSelection(id, tagName)
{
	var frame = GetFrame(id).contentWindow;
	frame.focus();
	var element = frame.document.createElement(tagName);
	var selection = frame.getSelection();
	if (selection.rangeCount == 0)
	{
		frame.document.body.appendChild(element);
		return;
	}
	var range = selection.getRangeAt(0);
	element.appendChild(range.extractContents());
	range.insertNode(element);
}

function AddHTML(id, html)
{
	FormatText(id, 'insertHTML', html);
}

function AddBR(id)
{
	AddHTML(id, '<br>');
}

function AddDIV(id)
{
	WrapSelection(id, 'div');
}

function AddSPAN(id)
{
	WrapSelection(id, 'span');
}

function AddImage(id)
{
	var address = prompt('Enter the image address', '');
	if (address != null && address != '')
		FormatText(id, 'InsertImage', address);
}

// Saves the current HTML as an HTML document, downloaded by the browser.
function Save(id)
{
	var link = document.createElement('a');
	link.href = URL.createObjectURL(new Blob([GetDocument(id)], { type: 'text/html' }));
	link.download = 'document.html';
	link.click();
}

function Preview(id)
{
	var preview = window.open('', '_blank');
	preview.document.write(GetDocument(id));
	preview.document.close();
}

function GetDocument(id)
{
	return '<html><head><title>' + document.title + '</title></head><body>' + GetHTML(id) + '</body></html>';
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
	var source = document.getElementById(id + '_NMH');
	var html = GetHTML(id);
	source.value = html.replace(/</g, '&lt;').replace(/>/g, '&gt;');
	// The form's values are taken by now: the textarea gets its HTML back for a page that stays (export to Word).
	setTimeout(function () { source.value = html; }, 0);
}
