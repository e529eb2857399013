// WebHtmlEdit table dialog: the Insert table button of HtmlEdit calls InsertTable(id).

function InsertTable(id)
{
	var rows = AskTableSize('Number of rows');
	var columns = rows > 0 ? AskTableSize('Number of columns') : 0;
	if (columns == 0)
		return;
	var html = '<table border="1">';
	for (var row = 0; row < rows; row++)
	{
		html += '<tr>';
		for (var column = 0; column < columns; column++)
			html += '<td>&nbsp;</td>';
		html += '</tr>';
	}
	FormatText(id, 'insertHTML', html + '</table>');
}

// The whole number above 0 that the user answers, or 0 for a cancelled or other answer.
function AskTableSize(question)
{
	var answer = prompt(question, '2');
	return /^[0-9]+$/.test(answer) ? parseInt(answer, 10) : 0;
}
