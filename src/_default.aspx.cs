/*
 * Gatekeeper and frame shell. Page_Load writes an error text and ends the response unless the
 * server address starts with one of three prefixes. It then decides whether names are hidden and
 * makes sure the query string carries a hide value. DrawPage writes a frameset whose banner,
 * contents and tree frames all receive that same query string.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


namespace familie
{
	/// <summary>
	/// Summary description for _default.
	/// </summary>
	public class _default : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			// LOCAL_ADDR is the address of the server interface that received the request, not the
			// client's address.
			string strIP=Request.ServerVariables["LOCAL_ADDR"];			
			if(strIP==null)strIP="";
			if(
				(strIP.StartsWith("203.0.113")==false) && 
				(strIP.StartsWith("127.0.0.1")==false) &&
				(strIP.StartsWith("192.168")==false)
			)
			{
				Response.Write("Unerlaubter Aufruf von "+strIP+"<br>");
				Response.Write("Installation für Mitglieder von Beispielclub http://club.example/");
				Response.End();
				return;
			}
			string strReferrer=Request.ServerVariables["HTTP_REFERER"];			
			if(strReferrer==null)strReferrer="";

			// A referrer containing partner.example shows names. Otherwise only hide=0 shows them,
			// and any other value or a missing hide hides them.
			bool boolHideNames;

			// Namensbereinigung ermitteln...	
			if(strReferrer.IndexOf("partner.example")>=0)
				boolHideNames=false;
			else
			{
				if(Request.QueryString["hide"]==null)
					boolHideNames=true;
				else	
				{
					if(Request.QueryString["hide"]=="0")
						boolHideNames=false;
					else
						boolHideNames=true;
				}
			}
			
			// Query String holen für Weitergabe
			string strQS=Request.ServerVariables["QUERY_STRING"];
			if(strQS==null)
				strQS="";

			
			// The match is case-sensitive on "hide=0" and "hide=1". Example: "id=5" without a
			// referrer becomes "id=5&hide=1", and an empty query becomes "hide=1".
			if(strQS=="")
				strQS=boolHideNames==true?"hide=1":"hide=0";
			else if(strQS.IndexOf("hide=0")>=0 || strQS.IndexOf("hide=1")>=0)
			{
				// hide ist im querystring enthalten, dann auch weitergeben
			}
			else
			{
				// hide nicht enthalten, dann anhängen
				strQS=strQS+(boolHideNames==true?"&hide=1":"&hide=0");
			}

			DrawPage(strQS);
		}

		protected void DrawPage(string qs)
		{
			// The query string is HTML-encoded inside each src attribute, so an & reaches the
			// browser as &amp; and is decoded back. The layout puts a 35-pixel banner row above a
			// 250-pixel contents column and the tree frame. The tree frame is named Familie, the
			// target given for the contents frame.
			string strPage ="<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >\n"+
				"<HTML>\n"+
				"<HEAD>\n"+
				"<title>Stammbaum</title>\n"+
				"<meta name=\"GENERATOR\" Content=\"Microsoft Visual Studio .NET 7.1\">\n"+
				"<meta name=\"CODE_LANGUAGE\" Content=\"C#\">\n"+
				"<meta name=\"vs_defaultClientScript\" content=\"JavaScript\">\n"+
				"<meta name=\"vs_targetSchema\" content=\"http://schemas.microsoft.com/intellisense/ie5\">\n"+
				"<LINK href=\"familie.css\" type=\"text/css\" rel=\"stylesheet\">\n"+
				"</HEAD>\n"+
				"<frameset frameborder=0 framespacing=2 class=Frame rows=\"35,*\" border=0 bordercolor=White>\n"+
				"<frame name=\"FamilieBanner\" src=\"banner.aspx?"+Server.HtmlEncode(qs)+"\">\n"+
				"<frameset class=Frame cols=\"250,*\" framespacing=4 bordercolor=YellowGreen>\n"+
				"<frame name=\"FamilieInhalt\" src=\"inhalt.aspx?"+Server.HtmlEncode(qs)+"\" target=\"Familie\">\n"+
				"<frame name=\"Familie\" src=\"baum.aspx?"+Server.HtmlEncode(qs)+"\">\n"+
				"</frameset>\n"+
				"</frameset>\n"+
				"</HTML>\n";
			// The whole frameset document is emitted as one literal control added to the page.
			System.Web.UI.LiteralControl lc1 = new System.Web.UI.LiteralControl(strPage);
			this.Controls.Add(lc1);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}	
}
