// WebHtmlEdit colour palette: the Forecolor and Backcolor buttons of HtmlEdit call OpenColors(id, command),
// which shows the palette over the top of the editing frame; a click on a colour applies it.

var PaletteColors = ['#000000', '#808080', '#C0C0C0', '#FFFFFF', '#800000', '#FF0000', '#808000', '#FFFF00',
	'#008000', '#00FF00', '#008080', '#00FFFF', '#000080', '#0000FF', '#800080', '#FF00FF'];

function OpenColors(id, command)
{
	var palette = document.getElementById(id + '_colors');
	if (palette != null)
	{
		CloseColors(id);
		if (palette.getAttribute('command') == command)
			return;
	}
	var frame = GetFrame(id).getBoundingClientRect();
	var html = '';
	for (var i = 0; i < PaletteColors.length; i++)
		html += '<div title="' + PaletteColors[i] + '" style="float: left; width: 16px; height: 16px; margin: 2px; border: 1px solid gray; background: ' + PaletteColors[i] + '"' +
			' onclick="CloseColors(\'' + id + '\'); FormatText(\'' + id + '\', \'' + command + '\', \'' + PaletteColors[i] + '\')"></div>';
	palette = document.createElement('div');
	palette.id = id + '_colors';
	palette.setAttribute('command', command);
	palette.style.cssText = 'position: absolute; width: 176px; padding: 2px; background: #FFFFFF; border: 1px solid gray;' +
		'left: ' + (frame.left + window.scrollX) + 'px; top: ' + (frame.top + window.scrollY) + 'px;';
	palette.innerHTML = html;
	document.body.appendChild(palette);
}

function CloseColors(id)
{
	var palette = document.getElementById(id + '_colors');
	palette.parentNode.removeChild(palette);
}
