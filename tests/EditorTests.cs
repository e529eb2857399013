/*
 * Browser and HTTP tests for the WebHtmlEdit example page, all sharing one ExampleSite fixture
 * through the "Example" collection, so one server process and one Chromium serve every test. The
 * first two tests only fetch over HTTP, checking the rendered markup, the toolbar images and the
 * scripts the control serves from a query string. The rest drive the browser: each first calls
 * Open, which loads the page afresh and waits for the editing frame, then selects or types inside
 * the frame, clicks a toolbar image by its alt text, and reads the frame's innerHTML back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using OpenQA.Selenium;
using Xunit;

namespace WebHtmlEdit.Tests
{
	[Collection("Example")]
	public class EditorTests
	{
		/// <summary>
		/// Shared by every test in the collection, so the browser's window, page and download
		/// folder carry over from one test to the next.
		/// </summary>
		readonly ExampleSite site;

		public EditorTests(ExampleSite site) { this.site = site; }

		#region Server side and editing core

		[Fact]
		public void PageRendersTheEditor()
		{
			string page = site.Http.GetStringAsync(site.Address).Result;
			Assert.Contains("Powered by WebHtmlEdit TRIAL Version.", page);
			Assert.Matches("<style[^>]*>.*\\.hover.*\\.unhover.*</style>", page);
			Assert.Contains("alt=\"Bold\"", page);
			Assert.Contains("name=\"Editor1_selectFont\"", page);
			Assert.Contains("name=\"Editor1_selectSize\"", page);
			Assert.Contains("<iframe frameborder=0 onload=\"InitText('Editor1')\" id=\"Editor1_message\"", page);
			Assert.Contains(">&lt;p&gt;Hello, &lt;b&gt;world&lt;/b&gt;!&lt;/p&gt;</textarea>", page);
			Assert.Contains("background=\"HtmlEditImgs/gradient2.gif\"", page);
			foreach (Match image in Regex.Matches(page, "(?:src|background)=\"(HtmlEditImgs/[^\"]+)\""))
				Assert.True(site.Http.GetAsync(new Uri(new Uri(site.Address), image.Groups[1].Value)).Result.IsSuccessStatusCode, image.Value);
		}

		[Fact]
		public void ControlServesItsScripts()
		{
			var script = site.Http.GetAsync(site.Address + "?HtmlEditScript=editor.js").Result;
			Assert.Equal("text/javascript", script.Content.Headers.ContentType.MediaType);
			Assert.Contains("function FormatText(id, command, value)", script.Content.ReadAsStringAsync().Result);
			var unknown = site.Http.GetAsync(site.Address + "?HtmlEditScript=none.js").Result;
			// An unknown script name still returns a body, and the apostrophes around the resource
			// name are expected as &#39;.
			Assert.Contains("Error retrieving from Resources. Tried &#39;WebHtmlEdit.none.js&#39;", unknown.Content.ReadAsStringAsync().Result);
		}

		[Fact]
		public void TextMadeBoldComesBackAfterPost()
		{
			site.Open();
			// Emptying the frame first makes the typed text its only content, so selecting the
			// body's contents selects exactly that text.
			site.Script("document.getElementById('Editor1_message').contentDocument.body.innerHTML = ''");
			site.Type("Typed text");
			site.Select("body");
			site.Click("Bold");
			// Submit waits for designMode to be on again, so the frame read below is the one
			// rebuilt from the posted value.
			site.Submit();
			Assert.Equal("<b>Typed text</b>", site.FrameHtml());
		}

		[Fact]
		public void WordButtonExportsTheHtml()
		{
			site.Open();
			var source = site.ShowSource();
			source.Clear();
			source.SendKeys("<i>Word</i>");
			site.Click("Export to word");
			// Downloaded polls the fixture's download folder until the named file exists.
			Assert.Equal("<html><head><title>Word Document</title></head><body><i>Word</i></body></html>", site.Downloaded("msword.doc"));
			// The page stays, and its source view shows the HTML again, not the encoded post.
			site.WaitFor(() => source.GetDomProperty("value") == "<i>Word</i>");
		}

		[Fact]
		public void HtmlViewShowsAndTakesBackTheSource()
		{
			site.Open();
			var source = site.ShowSource();
			Assert.False(site.Browser.FindElement(By.Id("Editor1_message")).Displayed);
			Assert.True(site.Browser.FindElement(By.Id("Editor1_im2")).Displayed);
			Assert.Equal("<p>Hello, <b>world</b>!</p>", source.GetDomProperty("value"));

			source.Clear();
			source.SendKeys("<i>Edited</i>");
			// The area in the HTML tab's image map switches back to the normal view and carries
			// the edited source into the frame.
			site.Browser.FindElement(By.CssSelector("#Editor1_im2 area")).Click();
			site.WaitFor(() => !source.Displayed);
			Assert.True(site.Browser.FindElement(By.Id("Editor1_im1")).Displayed);
			Assert.Equal("<i>Edited</i>", site.FrameHtml());
		}

		#endregion

		#region Toolbar actions

		[Fact]
		public void NewLineInsertsBreak()
		{
			site.Open();
			site.Type("Line");
			site.Click("New line");
			Assert.Contains("Line<br>", site.FrameHtml());
		}

		[Fact]
		public void CopyrightButtonInsertsSign()
		{
			site.Open();
			site.Type("C");
			site.Click("Copyright sign");
			Assert.Contains("C\u00a9", site.FrameHtml());
		}

		[Fact]
		public void DivButtonWrapsSelection()
		{
			site.Open();
			site.Select("b");
			site.Click("Insert DIV Tag");
			Assert.Equal("<p>Hello, <b><div>world</div></b>!</p>", site.FrameHtml());
		}

		[Fact]
		public void ImageButtonInsertsAnsweredAddress()
		{
			site.Open();
			site.Type("I");
			site.Click("Image");
			site.Answer("pic.gif");
			Assert.Contains("<img src=\"pic.gif\">", site.FrameHtml());
			site.Click("Image");
			// An empty answer inserts nothing, so the single image from the first answer remains.
			site.Answer("");
			Assert.Single(Regex.Matches(site.FrameHtml(), "<img"));
		}

		[Fact]
		public void MarqueeButtonWrapsSelection()
		{
			site.Open();
			site.Select("b");
			site.Click("Scrolling text marquee");
			Assert.Equal("<p>Hello, <b><marquee>world</marquee></b>!</p>", site.FrameHtml());
		}

		[Fact]
		public void CutThenPasteMovesText()
		{
			// Clipboard permissions are granted before the page loads so that the Cut and Paste
			// buttons can use the clipboard in headless Chromium.
			site.Browser.ExecuteCdpCommand("Browser.grantPermissions", new Dictionary<string, object> { ["permissions"] = new[] { "clipboardReadWrite", "clipboardSanitizedWrite" } });
			site.Open();
			site.Select("b");
			site.Click("Cut");
			Assert.DoesNotContain("world", site.FrameHtml());
			site.Select("p");
			site.Click("Paste");
			// Polled rather than asserted at once, since the pasted text may reach the frame only
			// after the click returns.
			site.WaitFor(() => site.FrameHtml() == "<p>world</p>");
		}

		[Fact]
		public void SaveDownloadsTheHtml()
		{
			site.Open();
			site.Click("Save as...");
			Assert.Contains("<body><p>Hello, <b>world</b>!</p></body>", site.Downloaded("document.html"));
		}

		[Fact]
		public void PreviewOpensWindowWithTheHtml()
		{
			site.Open();
			site.Click("Preview in browser");
			string editor = site.Browser.CurrentWindowHandle;
			// The preview is taken to be the newest window; it is closed and the editor window
			// selected again so later tests drive the editor.
			site.Browser.SwitchTo().Window(site.Browser.WindowHandles.Last());
			string preview = site.Browser.FindElement(By.TagName("body")).GetDomProperty("innerHTML");
			site.Browser.Close();
			site.Browser.SwitchTo().Window(editor);
			Assert.Equal("<p>Hello, <b>world</b>!</p>", preview);
		}

		#endregion

		#region Dialogs

		[Fact]
		public void LinkButtonLinksSelection()
		{
			site.Open();
			site.Select("b");
			site.Click("Hyperlink");
			site.Answer("http://example.org/");
			Assert.Equal("<p>Hello, <b><a href=\"http://example.org/\">world</a></b>!</p>", site.FrameHtml());
		}

		[Fact]
		public void PaletteColoursSelection()
		{
			site.Open();
			site.Select("b");
			site.Click("Forecolor");
			site.Browser.FindElement(By.CssSelector("#Editor1_colors [title='#FF0000']")).Click();
			Assert.Contains("<font color=\"#ff0000\">world</font>", site.FrameHtml());
			// Picking a colour removes the palette from the page.
			Assert.Empty(site.Browser.FindElements(By.Id("Editor1_colors")));

			site.Click("Backcolor");
			site.Browser.FindElement(By.CssSelector("#Editor1_colors [title='#FFFF00']")).Click();
			Assert.Contains("background-color: rgb(255, 255, 0);", site.FrameHtml());

			site.Click("Forecolor");
			site.Click("Forecolor");
			// A second click on the same button closes the palette it opened.
			Assert.Empty(site.Browser.FindElements(By.Id("Editor1_colors")));
		}

		[Fact]
		public void TableButtonInsertsAnsweredSize()
		{
			site.Open();
			site.Type("T");
			site.Click("Insert table");
			// Answers 2 rows then 3 columns, giving 2 tr elements and 2 × 3 = 6 td cells.
			site.Answer("2", "3");
			string html = site.FrameHtml();
			Assert.Single(Regex.Matches(html, "<table border=\"1\">"));
			Assert.Equal(2, Regex.Matches(html, "<tr>").Count);
			Assert.Equal(6, Regex.Matches(html, "<td>").Count);

			site.Click("Insert table");
			// With the single answer "x", the frame's HTML stays exactly as it was.
			site.Answer("x");
			Assert.Equal(html, site.FrameHtml());
		}

		#endregion
	}
}
