/*
 * Sends HTTP GET requests to the family pages on localhost and checks the markup or visible text
 * they return against the contents of the demo database. Every test goes through Hole, which by
 * default poses as the frameset page calling from 127.0.0.1. Text turns markup into comparable
 * plain text, InFolge asserts that pieces occur in a given order, and Anzahl counts occurrences.
 * The expected names, dates and counts hold only for the demo data.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace familie.Tests
{
	/// <summary>
	/// Fragt die laufende Seite (tests/run.sh startet sie) so ab, wie es die Rahmen von default.aspx tun,
	/// und prüft, was die Seiten aus der Demo-Datenbank berechnen.
	/// </summary>
	public class SeitenTests
	{
		const string Rahmen = "http://localhost/familie/default.aspx";
		/// <summary>
		/// Falls back to 8089 when FAMILIE_PORT is unset, so the server must listen on the same
		/// port.
		/// </summary>
		static readonly string Port = Environment.GetEnvironmentVariable("FAMILIE_PORT") ?? "8089";
		/// <summary>
		/// One client is shared by all tests; headers are set per request on HttpRequestMessage, so
		/// tests do not affect each other's Referer.
		/// </summary>
		static readonly HttpClient Client = new HttpClient();

		/// <summary>
		/// A null referer sends no Referer header, and adresse changes the loopback address the
		/// request goes to; the body is returned whatever the status code, so rejection texts can
		/// be compared too.
		/// </summary>
		static async Task<string> Hole(string pfad, string referer = Rahmen, string adresse = "127.0.0.1")
		{
			HttpRequestMessage anfrage = new HttpRequestMessage(HttpMethod.Get, "http://" + adresse + ":" + Port + pfad);
			if (referer != null)
				anfrage.Headers.Referrer = new Uri(referer);
			HttpResponseMessage antwort = await Client.SendAsync(anfrage);
			return await antwort.Content.ReadAsStringAsync();
		}

		/// <summary>
		/// Der sichtbare Text: ohne Tags und &amp;nbsp;, Leerraum zusammengefasst.
		/// </summary>
		static string Text(string html)
		{
			// Tags and &nbsp; become spaces, then runs of whitespace shrink to one; for example
			// "<b>A</b>&nbsp;B" gives " A  B" and then " A B", keeping the leading space.
			return Regex.Replace(Regex.Replace(html, "<[^>]*>|&nbsp;", " "), @"\s+", " ");
		}

		/// <summary>
		/// Prüft, dass die Teile in dieser Reihenfolge im Text stehen.
		/// </summary>
		static void InFolge(string text, params string[] teile)
		{
			// stelle is where the next search starts; it moves past each found piece, so a string
			// expected twice must really occur twice.
			int stelle = 0;
			foreach (string teil in teile)
			{
				int i = text.IndexOf(teil, stelle, StringComparison.Ordinal);
				// The message shows up to 80 characters before stelle: with stelle 30 it shows
				// Substring(0,30), with stelle 200 it shows Substring(120,80).
				Assert.True(i >= 0, "\"" + teil + "\" fehlt nach: " + text.Substring(Math.Max(0, stelle - 80), Math.Min(80, stelle)));
				stelle = i + teil.Length;
			}
		}

		static int Anzahl(string text, string teil)
		{
			// Escaping makes characters such as '?' or '(' in teil match literally;
			// non-overlapping matches are counted.
			return Regex.Matches(text, Regex.Escape(teil)).Count;
		}

		[Fact]
		public async Task Default_DreiRahmenMitQueryUndHide()
		{
			// With no Referer and only an id, all three frames get hide=1, in this order; in the
			// markup '&' appears as &amp;.
			InFolge(await Hole("/Familie/default.aspx?id=170", null), "<frame name=\"FamilieBanner\" src=\"banner.aspx?id=170&amp;hide=1\">",
				"<frame name=\"FamilieInhalt\" src=\"inhalt.aspx?id=170&amp;hide=1\" target=\"Familie\">", "<frame name=\"Familie\" src=\"baum.aspx?id=170&amp;hide=1\">");
			// A foreign Referer and no query string lead to hide=0, and an explicit hide=0 is
			// passed on with the query in its given order.
			Assert.Contains("src=\"baum.aspx?hide=0\"", await Hole("/Familie/default.aspx", "http://partner.example/links.html"));
			Assert.Contains("src=\"baum.aspx?hide=0&amp;id=166\"", await Hole("/Familie/default.aspx?hide=0&id=166", null));
		}

		[Fact]
		public async Task Banner_TitelMitHinweisNurBeimVerbergen()
		{
			Assert.Contains("Stammbaum <font size=-2 color=yellow>(Namen verändert)</font></span>", await Hole("/Familie/banner.aspx?hide=1"));
			string offen = await Hole("/Familie/banner.aspx?hide=0");
			Assert.Contains("\"Titel\">Stammbaum</span>", offen);
			Assert.DoesNotContain("Namen verändert", offen);
		}

		[Fact]
		public async Task Inhalt_AllePersonenMitLinkAufDetails()
		{
			string html = await Hole("/Familie/inhalt.aspx?hide=0");
			// Eighteen detail links, one for each person in the demo table.
			Assert.Equal(18, Anzahl(html, "<a href=\"/Familie/detail.aspx?id="));
			Assert.Contains("<a href=\"/Familie/detail.aspx?id=160&amp;hide=0\" target=\"Familie\"", html);
			InFolge(Text(html), "Gruber Gerda (Nachname01) 14.09.1950", "Gruber Josef 05.05.1947", "Nachname01 Anton",
				"Nachname01 Peter Dipl.-Ing. 30.06.1948", "Nachname02 Anna (Gruber)", "Nachname04 Eva (?)", "Nachname06 Susanne");
		}

		[Fact]
		public async Task Baum_VorfahrenZentralePersonUndNachkommen()
		{
			InFolge(Text(await Hole("/Familie/baum.aspx?id=160&hide=0")), "Enkel", "Kinder",
				"Nachname01 Lukas", "Nachname01 Julia", "Nachname01 Thomas", "Sabine (Nachname07)",
				"Zentrale Person", "Nachname01 Peter", "Nachname01 Ingrid", "Nachname06 Susanne",
				"Eltern", "Großeltern", "Urgroßeltern", "Nachname01 Franz", "Nachname01 Hilde",
				"Nachname01 Johann", "Nachname01 Maria", "Nachname02 Karl", "Nachname02 Anna", "Nachname01 Anton");
		}

		[Fact]
		public async Task Detail_FamilieWohnorteUndEreignisse()
		{
			string text = Text(await Hole("/Familie/detail.aspx?id=160&hide=0"));
			InFolge(text, "Vater", "Nachname01 Franz Ing.", "† 17.01.1990 in Wien", "Mutter", "Nachname01 Hilde (Nachname02)",
				"Wohnorte", "20.05.1983 Marktplatz 3 D 80331 München", "15.08.1972 19.05.1983 Ringstraße 5", "30.06.1948 14.08.1972 Hauptstraße 1",
				"Ereignisse", "01.10.1972 31.12.2010 Ingenieur bei den Stadtwerken", "20.06.1966 Matura Mit Auszeichnung bestanden.",
				"01.09.1954 01.07.1958 Volksschule",
				"Zentrale Person", "Nachname01 Peter Dipl.-Ing.", "* 30.06.1948 in Wien", "Geschwister", "Gruber Gerda (Nachname01)", "Nachname01 Paul",
				"Partner", "Nachname01 Ingrid (Nachname05)", "∞ 15.08.1972 in Graz", "≠ 01.03.1980", "Nachname06 Susanne", "∞ 20.05.1983 in München",
				"Kinder + Partner", "Sabine (Nachname07)", "Nachname01 Thomas", "Nachname01 Julia");
			// Gerda and Paul each appear once, so a sibling is not also listed in another section.
			Assert.Equal(1, Anzahl(text, "Gerda"));
			Assert.Equal(1, Anzahl(text, "Paul"));
		}

		[Fact]
		public async Task Wohnorte_BewohnerUnterLandOrtUndAdresse()
		{
			InFolge(Text(await Hole("/Familie/wohnorte.aspx?hide=0")), "Wohnorte (12)",
				"Land nicht angegeben", "Graz", "Bahnhofstraße 9 -8020 Graz", "Nachname01 Thomas",
				"Österreich", "Graz", "Ringstraße 5 A-8010 Graz", "Nachname01 Peter", "Nachname01 Ingrid",
				"Wien", "Hauptstraße 1 A-1010 Wien", "Nachname01 Franz", "Nachname01 Hilde", "Nachname01 Peter",
				"Tschechien", "Brno", "Náměstí Svobody 2 CZ-60200 Brno", "Nachname01 Paul",
				"Deutschland", "München", "Marktplatz 3 D-80331 München", "Nachname01 Peter", "Nachname06 Susanne", "Nachname01 Julia",
				"Neustadt", "Dorfstraße 4 D Neustadt", "Gruber Gerda", "Gruber Josef");
		}

		[Fact]
		public async Task Info_FamiliennamenMitAnzahlOhneFragezeichen()
		{
			string text = Text(await Hole("/Familie/info.aspx?hide=0"));
			InFolge(text, "Erfasste Familiennamen (7)",
				"Familiennamen Gruber (2), Nachname01 (9), Nachname02 (2), Nachname03 (1), Nachname05 (1), Nachname06 (1), Nachname07 (1)");
			// The surname "?" must not be listed with a count.
			Assert.DoesNotContain("? (", text);
		}

		[Fact]
		public async Task Layout_TitelLinksOhneEigeneSeite()
		{
			string baum = "/Familie/baum.aspx?id=170&hide=0";
			string html = await Hole(baum);
			Assert.Contains("<span Class=\"Titel\">Baumansicht</span> | Baumansicht | <a href=\"/Familie/detail.aspx?id=170&amp;hide=0\" target=\"Familie\">Detailansicht</a>" +
				" | <a href=\"/Familie/wohnorte.aspx?id=170&amp;hide=0\" target=\"Familie\">Wohnorte</a>" +
				" | <a href=\"/Familie/info.aspx?id=170&amp;hide=0\" target=\"Familie\">Familiennamen</a>", html);
			// The href is read from the page and HTML-decoded before it is requested with the tree
			// page as Referer, as a link click inside the frame would do.
			string detail = Regex.Match(html, "<a href=\"([^\"]*)\" target=\"Familie\">Detailansicht</a>").Groups[1].Value;
			InFolge(Text(await Hole(WebUtility.HtmlDecode(detail), "http://localhost" + baum)), "Detailansicht", "Zentrale Person", "Gruber Josef");
			// The banner with hide=1 has four links into the Familie frame, so none of the four
			// views is rendered as plain text there.
			Assert.Equal(4, Anzahl(await Hole("/Familie/banner.aspx?id=170&hide=1"), "target=\"Familie\">"));
		}

		[Fact]
		public async Task Namen_MitHideVerborgenSonstEcht()
		{
			string verborgen = Text(await Hole("/Familie/detail.aspx?id=160&hide=1"));
			InFolge(verborgen, "Hyperion Franz", "Hyperion Hilde (Kronos)", "Hyperion Peter", "Gruber Gerda (Hyperion)", "Hyperion Ingrid (Aphrodite)");
			// With hide=1 none of the demo surnames may remain anywhere on the page.
			Assert.DoesNotContain("Nachname0", verborgen);
			// Sabine hat keinen Nachnamen, nur einen Geburtsnamen.
			string inhalt = Text(await Hole("/Familie/inhalt.aspx"));
			InFolge(inhalt, "Sabine (Ares)", "Hyperion Peter");
			Assert.DoesNotContain("Nachname0", inhalt);
		}

		[Fact]
		public async Task Aufruf_OhneErlaubtenRefererOderVonFremderAdresseAbgewiesen()
		{
			// The rejection text is followed by the Referer, which is empty here; a foreign
			// Referer is echoed after it.
			Assert.Equal("Unerlaubter Aufruf ", await Hole("/Familie/detail.aspx?id=160", null));
			Assert.Equal("Unerlaubter Aufruf http://fremd.example/familie/", await Hole("/Familie/baum.aspx", "http://fremd.example/familie/"));
			// A Referer on another host passes as long as its path is /Familie/default.aspx.
			Assert.Contains("Zentrale Person", await Hole("/Familie/baum.aspx", "http://site.example/Familie/default.aspx"));
			Assert.StartsWith("Unerlaubter Aufruf von 127.0.0.2<br>", await Hole("/Familie/default.aspx", null, "127.0.0.2"));
		}
	}
}
