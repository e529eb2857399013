/*
 * Renders a browser-side rich-text editor as a WebForms control and also serves the JavaScript
 * files that editor needs. OnPreRender registers script tags whose URLs point back at the current
 * page with an HtmlEditScript query value. When such a request arrives, OnInit writes the named
 * embedded resource and ends the response. On a normal postback, OnInit copies the posted hidden
 * textarea into the text field, or, if the Word button submitted the form, returns that text as a
 * .doc download. Render writes a table with toolbar rows, an editing iframe, the hidden textarea
 * and a footer view switcher, and every element id begins with UniqueID so several editors can
 * share a page.
 */
#region Using directives
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.ComponentModel;
	using System.IO;
	using System.Reflection;
#endregion

namespace WebHtmlEdit
{
	/// <summary>
	/// ToolboxData supplies the markup inserted when the control is dropped from the toolbox, with
	/// {0} replaced by the tag prefix.
	/// </summary>
	[DefaultProperty("Text"), 
	ToolboxData("<{0}:HtmlEdit runat=server></{0}:HtmlEdit>"),
	ToolboxBitmapAttribute(typeof(WebHtmlEdit.HtmlEdit))]
	public class HtmlEdit : System.Web.UI.WebControls.WebControl
	{
		#region Define variables and control initialization

		/// <summary>
		/// Holds the editor's HTML. Each postback refills it from the form in OnInit, Render writes
		/// it into the hidden textarea, and RenderWord writes it into the exported document.
		/// </summary>
		private string text = "";
		/// <summary>
		/// Used as a relative prefix for every toolbar image, gradient background and the iframe's
		/// BlankPage.html. It is a plain field rather than ViewState, so a value set in code lasts
		/// only for the current request.
		/// </summary>
		private string imageFolder = "HtmlEditImgs";


		/// <summary>
		/// These defaults match the DefaultValue attributes on the Width and Height overrides, so
		/// the designer does not write them into markup.
		/// </summary>
		public HtmlEdit()
		{
			Width = new Unit("100%");
			Height = new Unit("400px");
		}

		#endregion

		#region Events Handlers

		protected override void OnInit(EventArgs e)
		{
			// A request like page.aspx?HtmlEditScript=editor.js comes from a script tag registered
			// in OnPreRender. RenderScriptFromResource ends the response, so base.OnInit never
			// runs for it.
			if (Page.Request.QueryString["HtmlEditScript"] != null)
			{
				RenderScriptFromResource(Page.Request.QueryString["HtmlEditScript"]);
			}
			else
			{
				// The field name matches the name given to the hidden textarea in Render. It is
				// null on the first GET, which leaves text unchanged.
				string val = Page.Request.Form[UniqueID + "_NMH"];
				if (val != null)
				{
					// Only these two entities are turned back into characters. For example
					// "&lt;b&gt;hi&lt;/b&gt;" becomes "<b>hi</b>", while any other entity such as
					// &amp; is kept as posted.
					text = val.Replace("&lt;", "<" ).Replace("&gt;", ">");
				}
				// An image input posts its click coordinates as name.x and name.y, so the presence
				// of "_exportWord.x" means the Word button submitted the form. This check comes
				// after text is read, so the export contains the posted content.
				if (Page.Request.Form[UniqueID + "_exportWord.x"] != null)
				{
					RenderWord();
					// RenderWord ends the response, and the return also skips base.OnInit.
					return;
				}
				base.OnInit(e);
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			// The key is shared by all instances, so several editors on one page emit the script
			// tags only once.
			if (!Page.IsClientScriptBlockRegistered("HtmlEditScript"))
			{
				// SCRIPT_NAME is the virtual path of the current page, so each src requests this
				// same page and is answered by the first branch of OnInit.
				string scriptLink = string.Format(
					"<script language=\"JavaScript\" src={0}?HtmlEditScript=editor.js></script>\r\n" +
					"<script language=\"JavaScript\" src={0}?HtmlEditScript=colors.js></script>\r\n" +
					"<script language=\"JavaScript\" src={0}?HtmlEditScript=link.js></script>\r\n" +
					"<script language=\"JavaScript\" src={0}?HtmlEditScript=table.js></script>\r\n",
					Page.Request.ServerVariables["SCRIPT_NAME"]);
				Page.RegisterClientScriptBlock("HtmlEditScript", scriptLink);		
			}
			if (!Page.IsClientScriptBlockRegistered("HtmlEditStyles"))
			{
				string styleLink = GetStringFromResource("WebHtmlEdit.style.css");
				// Line breaks are removed so the stylesheet resource is written into the page as a
				// single line through the client script block mechanism.
				styleLink = styleLink.Replace("\n", "").Replace("\r", "");
				Page.RegisterClientScriptBlock("HtmlEditStyles", styleLink);		
			}
			// Unlike the shared blocks, this key includes UniqueID, so each editor adds its own
			// BeforeSubmit call to the form's submit handler.
			Page.RegisterOnSubmitStatement(UniqueID + "submitter", "BeforeSubmit('" + UniqueID + "');");

			base.OnPreRender(e);
		}



		protected override void Render(HtmlTextWriter output)
		{			
			string gradientImage = "";
			// A ColorTheme value outside these four cases leaves gradientImage empty, so the
			// background URLs would end at the folder name.
			switch (ColorTheme)
			{
				case ColorTheme.Silver : gradientImage = "gradient1.gif"; break;
				case ColorTheme.Blue   : gradientImage = "gradient2.gif"; break;
				case ColorTheme.Green  : gradientImage = "gradient3.gif"; break;
				case ColorTheme.Maroon : gradientImage = "gradient4.gif"; break;
			}

			// Width and Height come from their Unit string form, for example "100%" and "400px"
			// with the constructor defaults.
			output.Write("<table height=\"" + Height.ToString() + "\" cellSpacing=\"0\" cellPadding=\"0\" width=\""+ Width.ToString() + "\">");


			output.Write("<tr vAlign=\"top\">");
			output.Write("<td noWrap background=\"" + imageFolder + "/" + gradientImage + "\">");
			output.Write("Powered by WebHtmlEdit TRIAL Version. <a href=\"http://www.jitbit.example\">Jitbit Software</a>");
			output.Write("</td>");
			output.Write("</tr>");


			// The first toolbar row holds file, clipboard, preview, undo and insert commands. Each
			// handler receives UniqueID so the client functions act on this instance's elements,
			// and the hover and unhover classes are swapped on mouse movement.
			output.Write("<tr vAlign=\"top\">");
			output.Write("<td noWrap background=\"" + imageFolder + "/" + gradientImage + "\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"Save('"+UniqueID+"')\" alt=\"Save as...\" src=\"" + imageFolder + "/save.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'Print')\" alt=\"Print\" src=\"" + imageFolder + "/print.gif\">");
			// This is a real image input rather than an IMG with onclick, so clicking it submits
			// the form and posts UniqueID_exportWord.x for OnInit.
			output.Write("<input type=image class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" alt=\"Export to word\" src=\"" + imageFolder + "/word.gif\" name=\"" + UniqueID + "_exportWord\" id=\""+UniqueID+"_exportWord\" value=1>");
			// I.gif carries no handler and only separates button groups.
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'cut')\" alt=\"Cut\" src=\"" + imageFolder + "/cut.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'copy')\" alt=\"Copy\" src=\"" + imageFolder + "/copy.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'paste')\" alt=\"Paste\" src=\"" + imageFolder + "/paste.gif\">");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"Preview('"+UniqueID+"')\" alt=\"Preview in browser\" src=\"" + imageFolder + "/preview.gif\">");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'Undo', '')\" alt=\"undo\" src=\"" + imageFolder + "/undo.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'Redo', '')\" alt=\"Redo\" src=\"" + imageFolder + "/redo.gif\">");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'InsertParagraph', 'false')\" alt=\"New paragraph\" src=\"" + imageFolder + "/paragraf.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"AddBR('"+UniqueID+"')\" alt=\"New line\" src=\"" + imageFolder + "/br.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'InsertHorizontalRule', '')\" alt=\"Horizontal line\" src=\"" + imageFolder + "/hr.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"AddHTML('"+UniqueID+"', '&copy;')\" alt=\"Copyright sign\" src=\"" + imageFolder + "/copyright.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"AddHTML('"+UniqueID+"', '&reg;')\" alt=\"Registered sign\" src=\"" + imageFolder + "/registered.gif\">");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"AddDIV('"+UniqueID+"')\" alt=\"Insert DIV Tag\" src=\"" + imageFolder + "/div.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"AddSPAN('"+UniqueID+"')\" alt=\"Insert SPAN Span\" src=\"" + imageFolder + "/span.gif\">");
			// The &amp;&amp; inside the attribute becomes && in the browser's script. A cancelled
			// or empty prompt inserts nothing.
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"Code = prompt('Enter HTML-code', ''); if ((Code != null) &amp;&amp; (Code != '')){ AddHTML('"+UniqueID+"', Code); }\" alt=\"Insert arbitrary HTML-code or text\" src=\"" + imageFolder + "/code.gif\">");
			output.Write("</tr>");

			// The second row holds character styles, alignment, lists, indents and the link,
			// image, marquee and table inserts.
			output.Write("<TR vAlign=\"top\">");
			output.Write("<td noWrap background=\"" + imageFolder + "/" + gradientImage + "\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'bold', '')\" alt=\"Bold\" src=\"" + imageFolder + "/bold.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'italic', '')\" alt=\"Italic\" src=\"" + imageFolder + "/italic.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'underline', '')\" alt=\"Underline\" src=\"" + imageFolder + "/under.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'StrikeThrough', '')\" alt=\"Srtikethorugh\" src=\"" + imageFolder + "/strike.gif\">");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'JustifyLeft', '')\" alt=\"Align left\" src=\"" + imageFolder + "/aleft.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'JustifyCenter', '')\" alt=\"Align center\" src=\"" + imageFolder + "/center.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'JustifyRight', '')\" alt=\"Align right\" src=\"" + imageFolder + "/aright.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'JustifyFull', '')\" alt=\"Justify\" src=\"" + imageFolder + "/ajustify.gif\">");
            output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('" + UniqueID + "', 'InsertUnorderedList', '')\" alt=\"Unordered list\" src=\"" + imageFolder + "/blist.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('" + UniqueID + "', 'InsertOrderedList', '')\" alt=\"Ordered list\" src=\"" + imageFolder + "/nlist.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'Outdent', '')\" alt=\"Decrease Indent\" src=\"" + imageFolder + "/ileft.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'Indent', '')\" alt=\"Increase Indent\" src=\"" + imageFolder + "/iright.gif\">");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"OpenLink('"+UniqueID+"')\" alt=\"Hyperlink\" src=\"" + imageFolder + "/wlink.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"AddImage('"+UniqueID+"')\" alt=\"Image\" src=\"" + imageFolder + "/image.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'InsertMarquee', '')\" alt=\"Scrolling text marquee\" src=\"" + imageFolder + "/margue.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"InsertTable('"+UniqueID+"')\" alt=\"Insert table\" src=\"" + imageFolder + "/table.gif\">");
			output.Write("</td>");
			output.Write("</TR>");

			// The third row holds the color pickers, the font and size lists, and subscript and
			// superscript.
			output.Write("<TR vAlign=\"top\">");
			output.Write("<td noWrap background=\"" + imageFolder + "/" + gradientImage + "\">");				
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"OpenColors('"+UniqueID+"', 'ForeColor')\" alt=\"Forecolor\" src=\"" + imageFolder + "/fcolor.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"OpenColors('"+UniqueID+"', 'BackColor')\" alt=\"Backcolor\" src=\"" + imageFolder + "/bcolor.gif\">");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			// The selected font value is passed to FormatText, then option 0 is reselected so the
			// same font can be chosen again and still fire onchange.
			output.Write("<select style=\"FONT: 8pt Verdana\" onchange=\"FormatText('"+UniqueID+"', 'fontname', "+UniqueID+"_selectFont.options["+UniqueID+"_selectFont.selectedIndex].value);document.all."+UniqueID+"_selectFont.options[0].selected = true;\" align=\"top\" name=\""+UniqueID+"_selectFont\">");
			output.Write("<option selected>- Font -</option>");
			output.Write("<option value=\"Arial, Helvetica, sans-serif\">Arial</option>");
			output.Write("<option value=\"Courier New, Courier, mono\">Courier New</option>");
			output.Write("<option value=\"Times New Roman, Times, serif\">Times New Roman</option>");
			output.Write("<option value=\"Verdana, Arial, Helvetica, sans-serif\">Verdana</option>");
			output.Write("</select>");
			// Option values 1 to 6 are passed directly as the fontsize argument.
			output.Write("<select style=\"FONT: 8pt Verdana\" onchange=\"FormatText('"+UniqueID+"', 'fontsize', "+UniqueID+"_selectSize.options["+UniqueID+"_selectSize.selectedIndex].value);document.all."+UniqueID+"_selectSize.options[0].selected = true;\" align=\"top\" name=\""+UniqueID+"_selectSize\">");
			output.Write("<option selected>- Size -</option>");
			output.Write("<option value=\"1\">1</option>");
			output.Write("<option value=\"2\">2</option>");
			output.Write("<option value=\"3\">3</option>");
			output.Write("<option value=\"4\">4</option>");
			output.Write("<option value=\"5\">5</option>");
			output.Write("<option value=\"6\">6</option>");
			output.Write("</select>");
			output.Write("<IMG src=\"" + imageFolder + "/I.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'subscript', '')\" alt=\"Subscript\" src=\"" + imageFolder + "/subscript.gif\">");
			output.Write("<IMG class=\"unhover\" onmouseover=\"this.className='hover'\" onmouseout=\"this.className='unhover'\" onclick=\"FormatText('"+UniqueID+"', 'superscript', '')\" alt=\"Superscript\" src=\"" + imageFolder + "/superscript.gif\">");
			output.Write("</td>");
			output.Write("</TR>");

			output.Write("<tr>");
			output.Write("<td height=\"100%\" style=\"border: 1px solid gray;\">");				
			// The iframe starts from BlankPage.html in the image folder, and its onload calls
			// InitText with this instance's id.
			output.Write("<iframe frameborder=0 onload=\"InitText('"+UniqueID+"')\" id=\""+UniqueID+"_message\" name=\""+UniqueID+"_message\" src=\"" + imageFolder + "/BlankPage.html\" width=\"100%\" height=\"100%\"></iframe>");
			// The textarea starts hidden, and its name UniqueID_NMH is the field OnInit reads back
			// on postback.
			output.Write("<textarea id=\""+UniqueID+"_NMH\" style=\"DISPLAY: none; WIDTH: 100%; HEIGHT: 100%; border: none;\" name=\""+UniqueID+"_NMH\">");
			// The text is encoded so its markup becomes textarea content and cannot close the
			// textarea or add elements to the page.
			output.Write(HttpUtility.HtmlEncode(text));
			output.Write("</textarea>");
			output.Write("</td>");
			output.Write("</tr>");

			// The footer holds two image-mapped tab pictures in separate divs, and only the first,
			// Normal, is shown at first. ShowHTML and ShowNormal are called from the map areas.
			output.Write("<tr>");
			output.Write("<td align=right background=\"" + imageFolder + "/" + gradientImage + "\">");
			// The coords are polygon points in pixels on the 108 by 17 image and mark the
			// clickable tab area.
			output.Write("<div id=\""+UniqueID+"_im1\"><IMG height=\"17\" src=\"" + imageFolder + "/Normal.gif\" width=\"108\" useMap=\"#" +UniqueID+"_m_Normal\" border=\"0\" name=\"Normal\"><map name=\""+UniqueID+"_m_Normal\"><area shape=\"POLY\" coords=\"59,1,56,8,59,15,99,15,105,3,104,1\" href=\"javascript:ShowHTML('"+UniqueID+"');\"></map></div>");
			output.Write("<div id=\""+UniqueID+"_im2\" style=\"DISPLAY: none\"><IMG height=\"17\" src=\"" + imageFolder + "/HTML.gif\" width=\"108\" useMap=\"#" +UniqueID+"_m_HTML\" border=\"0\" name=\"HTML\"><map name=\""+UniqueID+"_m_HTML\"><area shape=\"POLY\" coords=\"1,1,51,0,55,9,53,15,8,15,2,3\" href=\"javascript:ShowNormal('"+UniqueID+"');\"></map></div>");
			output.Write("</td>");
			output.Write("</tr>");

			output.Write("</table>");
		}


		/// <summary>
		/// Reads an embedded resource by its full manifest name, for example
		/// "WebHtmlEdit.style.css". GetManifestResourceStream returns null for an unknown name, and
		/// the StreamReader constructor then throws. That exception is rethrown with the attempted
		/// name attached.
		/// </summary>
		string GetStringFromResource(string resourceName)
		{
			Assembly assem = this.GetType().Assembly; 
			using(Stream stream = assem.GetManifestResourceStream(resourceName)) 
			{ 
				try
				{
					using(StreamReader sr = new StreamReader(stream)) 
						return sr.ReadToEnd(); 
				}
				catch(Exception ex)
				{
					throw new Exception("Error retrieving from Resources. Tried '" + resourceName + "'\r\n" + ex.ToString());
				}
			}						
		}

		/// <summary>
		/// Replaces the whole page output with the script text. Response.End stops further page
		/// processing, so no control markup follows it.
		/// </summary>
		void RenderScriptFromResource(string scriptName)
		{
			Page.Response.Clear(); 
			Page.Response.ContentType = "text/javascript";
			// The query value is appended to the namespace prefix, so "colors.js" is looked up as
			// "WebHtmlEdit.colors.js".
			Page.Response.Write(GetStringFromResource("WebHtmlEdit." + scriptName));
			Page.Response.End();
		}

		/// <summary>
		/// Sends the current text wrapped in a minimal HTML page, with a Word content type and an
		/// attachment header so the browser saves it as msword.doc.
		/// </summary>
		void RenderWord()
		{
			Page.Response.Clear(); 
			Page.Response.ContentType = "application/vnd.ms-word"; 
			Page.Response.AddHeader("Content-Disposition", "attachment;filename=msword.doc"); 
			// An empty Charset leaves the charset parameter out of the Content-Type header.
			Page.Response.Charset = ""; 

			// The text is written as is, so its markup becomes the document body.
			Page.Response.Write("<html><head><title>Word Document</title></head><body>" + this.text + "</body></html>");
			Page.Response.End();
		}

		#endregion

		#region Properties

		[Category("Appearance"), DefaultValue(ColorTheme.Silver)] 
		public ColorTheme ColorTheme
		{
			// The value is kept in ViewState, so it survives postbacks. Silver is returned while
			// nothing has been stored.
			get	
			{
				object ct = ViewState["ColorTheme"];
				if (ct != null)
				{
					return (ColorTheme)ct;
				}
                return ColorTheme.Silver;
			}
			set	
			{
				ViewState["ColorTheme"] = value;
			}
	
		}

		/// <summary>
		/// On postback this value is overwritten in OnInit with the posted content, so a value set
		/// in markup is replaced by what the user submitted.
		/// </summary>
		[Category("Appearance"),  DefaultValue("")] 
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Changing this moves every image, gradient and BlankPage.html reference that Render
		/// writes, so all those files must exist in the new folder.
		/// </summary>
		[Category("Images folder"),  DefaultValue("HtmlEditImgs")] 
		public string ImageFolder
		{
			get { return imageFolder; }
			set { imageFolder = value; }
		}

		#endregion
        

#region All unused props, made unbrowsable
        		
		/// <summary>
		/// These overrides only hide the inherited styling properties from the designer. Render
		/// writes its own table without the base control's attributes, so their values are not
		/// emitted.
		/// </summary>
		[BrowsableAttribute(false)]
		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		[BrowsableAttribute(false)]
		public override System.Web.UI.WebControls.BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		[BrowsableAttribute(false)]
		public override string CssClass
		{
			get
			{
				return base.CssClass;
			}
			set
			{
				base.CssClass = value;
			}
		}

		/// <summary>
		/// Matches the constructor default, so "100%" is treated as unchanged in the designer.
		/// </summary>
		[DefaultValueAttribute(typeof(System.Web.UI.WebControls.Unit), "100%")]
		public override Unit Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		/// <summary>
		/// Matches the constructor default of "400px".
		/// </summary>
		[DefaultValueAttribute(typeof(System.Web.UI.WebControls.Unit), "400px")]
		public override Unit Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		/// <summary>
		/// Base Font is read-only, so only a getter is overridden here.
		/// </summary>
		[BrowsableAttribute(false)]
		public override System.Web.UI.WebControls.FontInfo Font
		{
			get
			{
				return base.Font;
			}
		}

		[BrowsableAttribute(false)]
		public override System.Drawing.Color BorderColor
		{
			get
			{
				return base.BorderColor;
			}
			set
			{
				base.BorderColor = value;
			}
		}

		[BrowsableAttribute(false)]
		public override Unit BorderWidth
		{
			get
			{
				return base.BorderWidth;
			}
			set
			{
				base.BorderWidth = value;
			}
		}

		[BrowsableAttribute(false)]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		[BrowsableAttribute(false)]
		public override short TabIndex
		{
			get
			{
				return base.TabIndex;
			}
			set
			{
				base.TabIndex = value;
			}
		}

		[BrowsableAttribute(false)]
		public override string ToolTip
		{
			get
			{
				return base.ToolTip;
			}
			set
			{
				base.ToolTip = value;
			}
		}

		[BrowsableAttribute(false)]
		public override string AccessKey
		{
			get
			{
				return base.AccessKey;
			}
			set
			{
				base.AccessKey = value;
			}
		}
        #endregion        
    }
}
