using System;
using System.Web.UI;
using System.IO;

namespace familie
{
	/// <summary>
	/// Summary description for FamilieSettings.
	/// </summary>
	public class FamilieSettings:Page
	{
		private string strAnfangsperson;
			
		private string _DbPath;
		private string _ConfigurationString;
		private int _intId;

		private bool _boolHideNames=true;

		/// <summary>
		/// Tries db\Familie.mdb first, then db\Familie0.mdb, under the application's physical path.
		/// Each file has its own default start person. If neither exists, the response ends.
		/// </summary>
		public FamilieSettings(Page thisPage)
		{
			// Datenbankpfad ermitteln, entweder Familie.mdb oder Familie0.mdb im Unterverzeichnis db
			_DbPath=thisPage.Request.ServerVariables["APPL_PHYSICAL_PATH"];

			if(File.Exists(_DbPath+@"db\Familie.mdb")==true)
			{
				_DbPath=_DbPath+@"db\Familie.mdb";
				strAnfangsperson="178";
			}
			else
			{
				if(File.Exists(_DbPath+@"db\Familie0.mdb")==true)
				{
					_DbPath=_DbPath+@"db\Familie0.mdb";
					strAnfangsperson="160";
				}
				else
				{
					thisPage.Response.Write("Keine Datenbank gefunden");
					thisPage.Response.End();
				}
			}
			
			//Referrer und Namensbereinigung festlegen
			CheckContext(thisPage);



			// ConfigurationString erstellen anhand des Db Paths
			_ConfigurationString="Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Registry Path=;Jet OLEDB:Database Locking Mode=1;"+
				"Jet OLEDB:Database Password=;Data Source=\""+_DbPath+"\";"+
				"Password=;Jet OLEDB:Engine Type=5;Jet OLEDB:Global Bulk Transactions=1;"+
				"Provider=\"Microsoft.Jet.OLEDB.4.0\";"+
				"Jet OLEDB:System database=;Jet OLEDB:SFP=False;Extended Properties=;"+
				"Mode=Share Deny None;Jet OLEDB:New Database Password=;Jet OLEDB:Create System Database=False;"+
				"Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;"+
				"User ID=Admin;Jet OLEDB:Encrypt Database=False";
		}

		public string ConfigurationString
		{
			get
			{
				return _ConfigurationString;
			}
		}

		public bool boolHideNames
		{
			get
			{
				return _boolHideNames;
			}
		}

		public int intId
		{
			get
			{
				return _intId;
			}
		}

		/// <summary>
		/// ASP.NET query keys are case-insensitive, so "Hide" and "hide" read the same value. The
		/// later hide check therefore overrides the referrer rule too.
		/// </summary>
		public void CheckContext(Page thisPage)
		{
			string strReferrer=thisPage.Request.ServerVariables["HTTP_REFERER"];			
			if(strReferrer==null)strReferrer="";
			if(strReferrer.IndexOf("partner.example")>=0)
				_boolHideNames=false;
			else
			{
				if(thisPage.Request.QueryString["Hide"]==null)
					_boolHideNames=true;
				else	
				{
					if(thisPage.Request.QueryString["Hide"]=="0")
						_boolHideNames=false;
					else
						_boolHideNames=true;
				}

			}
			

			// Ab hier wird geprüft ob der Referer ok ist, default.aspx ausgenommen, weil beim ersten Frameset Aufruf
			// kein Referrer Wert vorhanden ist.
			
			if(strReferrer==null)strReferrer="";
			bool blnRet=true;
			
			// Ob Referer leer ist...
			if(strReferrer=="")
				blnRet=false;			
			else
			{
				// Lowercased first, so the prefix comparisons ignore case.
				strReferrer=strReferrer.ToLower();
				// ob der Aufruf von seinen selbst kommt...
				if(thisPage.Request.ServerVariables["PATH_INFO"].IndexOf("default.aspx")==-1 &&
					strReferrer.StartsWith("http://localhost/familie/")==false &&
					strReferrer.StartsWith("http://site.example/familie/")==false)
					blnRet=false;
			}

			
			// sonst Anzeigen und Feierabend.
			if(blnRet==false)
			{
				thisPage.Response.Write("Unerlaubter Aufruf "+thisPage.Server.HtmlEncode(strReferrer));
				thisPage.Response.End();
			}

			// Id bestimmen
			if(thisPage.Request.QueryString["id"]==null)
				_intId=0;
			else
				_intId=int.Parse(thisPage.Request.QueryString["id"]);
			
			
			// Namensbereinigung prüfen

			if(thisPage.Request.QueryString["hide"]!=null)
				_boolHideNames=(thisPage.Request.QueryString["hide"]=="0"?false:true);
			

			// Default Anfangsperson aus Settings holen...
			if(_intId==0)
				_intId=int.Parse(strAnfangsperson);
		}
	}
}
