// The example page, served by example/run on a free port, and a headless Chromium that drives it.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Xunit;

namespace WebHtmlEdit.Tests
{
	[CollectionDefinition("Example")]
	public class ExampleCollection : ICollectionFixture<ExampleSite> { }

	public sealed class ExampleSite : IDisposable
	{
		public readonly string Address;
		public readonly string Downloads = Directory.CreateTempSubdirectory("htmledit").FullName;
		public readonly HttpClient Http = new HttpClient();
		public readonly ChromeDriver Browser;
		readonly Process server;

		public ExampleSite()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Address = "http://127.0.0.1:" + port + "/Default.aspx";
			string run = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../example/run"));
			server = Process.Start(run, port.ToString());
			for (var started = Stopwatch.StartNew(); ; Thread.Sleep(500))
			{
				try { if (Http.GetAsync(Address).Result.IsSuccessStatusCode) break; }
				catch (AggregateException) { }
				if (started.Elapsed > TimeSpan.FromMinutes(3)) throw new TimeoutException("example/run did not serve " + Address);
			}

			var options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
			options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking",
				"--disable-component-update", "--disable-sync", "--no-first-run");
			options.AddUserProfilePreference("download.default_directory", Downloads);
			Browser = new ChromeDriver(ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver"), options);
		}

		// Opens the example page anew and waits for InitText to have filled the frame.
		public void Open()
		{
			Browser.Navigate().GoToUrl("about:blank"); // a new load, not a reload that keeps the form's values
			Browser.Navigate().GoToUrl(Address);
			WaitForEditor();
		}

		// Posts the form with its submit button.
		public void Submit()
		{
			Browser.FindElement(By.CssSelector("input[type=submit]")).Click();
			WaitForEditor();
		}

		void WaitForEditor() => WaitFor(() => Script("return document.getElementById('Editor1_message').contentDocument.designMode") as string == "on");

		public object Script(string script) => Browser.ExecuteScript(script);

		public string FrameHtml() => (string)Script("return document.getElementById('Editor1_message').contentDocument.body.innerHTML");

		// Selects the content of the frame's first element that the CSS selector finds.
		public void Select(string selector) => Script("var doc = document.getElementById('Editor1_message').contentDocument;" +
			"var range = doc.createRange(); range.selectNodeContents(doc.querySelector('" + selector + "'));" +
			"doc.getSelection().removeAllRanges(); doc.getSelection().addRange(range);");

		// Switches to the HTML view with the Normal tab's link, and gives the textarea that then shows.
		public IWebElement ShowSource()
		{
			var source = Browser.FindElement(By.Id("Editor1_NMH"));
			Browser.FindElement(By.CssSelector("#Editor1_im1 area")).Click();
			WaitFor(() => source.Displayed);
			return source;
		}

		public void Click(string alt) => Browser.FindElement(By.CssSelector("[alt='" + alt + "']")).Click();

		public void Type(string text)
		{
			Browser.SwitchTo().Frame("Editor1_message");
			Browser.FindElement(By.TagName("body")).SendKeys(text);
			Browser.SwitchTo().DefaultContent();
		}

		// Answers the prompts that the last click opened, one answer each.
		public void Answer(params string[] answers)
		{
			foreach (string answer in answers)
			{
				var prompt = new WebDriverWait(Browser, TimeSpan.FromSeconds(5)).Until(d => d.SwitchTo().Alert());
				prompt.SendKeys(answer);
				prompt.Accept();
			}
		}

		public string Downloaded(string name)
		{
			string path = Path.Combine(Downloads, name);
			WaitFor(() => File.Exists(path));
			return File.ReadAllText(path);
		}

		public void WaitFor(Func<bool> condition) => new WebDriverWait(Browser, TimeSpan.FromSeconds(10)).Until(d => condition());

		public void Dispose()
		{
			Browser.Quit();
			server.Kill(true);
			Directory.Delete(Downloads, true);
		}
	}
}
