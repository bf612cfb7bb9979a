/*
 * Renders family-tree data as ASP.NET table controls and serves two pages from an OLE DB database.
 * Person builds one person's table: a name link whose target page and CSS class depend on Target
 * and Type, plus optional birth, death and partnership rows. Persons stacks several Person tables
 * under a caption, and Wohnorte lists residences as from/to/address rows. The Wohnorte1 page loads
 * residences sorted by country, town and street, and MakeTable interleaves heading and address
 * rows among the person rows. Wohnort renders each of those rows as either a heading or a person
 * link, depending on whether sAdresse is set. The info page lists birth surnames with counts, and
 * Chronik only wires a load handler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace familie
{
	public class Person
	{
		/// <summary>
		/// The finished control; callers read it after construction and add it to their own
		/// container, as Persons does.
		/// </summary>
		public Table tablePerson;
		private bool bHide;
		private int Target=0;

		/// <summary>
		/// Builds the whole table in the constructor. Type picks the cell style, with 2 giving the
		/// brother/sister styles, and Type 3 adds the partnership rows. Target picks the linked
		/// page and how much detail is shown.
		/// </summary>
		public Person(DataRow dr, int Type, bool bHide0, int Target0, bool Zentral)
		{
			Target= Target0;
			bHide = bHide0;
			tablePerson = new Table();
			tablePerson.Width=Unit.Parse("100%");
			tablePerson.BorderWidth=0;
			TableRow tr = new TableRow();
			tr.Width=Unit.Parse("100%");
			TableCell tc = new TableCell();
			// The first column is a zero-width marker column: in the name row it holds only a
			// non-breaking space, and in later rows it holds the *, †, ∞ or ≠ sign.
			tc.Width=0;
			tc.Controls.Add(new LiteralControl("&nbsp;"));
			TableCell tc1 = new TableCell();
			tc1.Width=Unit.Parse("100%");
			// if Gender == male [Man] else [Wife]
			switch ((short)dr["iGeschlecht"])
			{
				// Any other gender value, or a Type outside 0 to 3, adds no class attribute, so
				// the cell keeps the default style.
				case 1:
					switch (Type)
					{
						case 0:tc1.Attributes.Add("Class","StyleMan");break;
						case 1:tc1.Attributes.Add("Class","StyleMan");break;
						case 2:tc1.Attributes.Add("Class","StyleManBrother");break;
						case 3:tc1.Attributes.Add("Class","StyleMan");break;
					}
					break;
				case 2:
					switch (Type)
					{
						case 0:tc1.Attributes.Add("Class","StyleWife");break;
						case 1:tc1.Attributes.Add("Class","StyleWife");break;
						case 2:tc1.Attributes.Add("Class","StyleWifeSister");break;
						case 3:tc1.Attributes.Add("Class","StyleWife");break;
					}
					break;
			}
			HyperLink HyperLink_Person = new HyperLink();
			HyperLink_Person.BorderWidth=0;
			HyperLink_Person.ImageUrl="";
			HyperLink_Person.Target = "Familie";
			// Targets 0 and 2 link to the detail page and 1 to the tree page, passing the hide
			// flag on in the query string as 1 or 0. Any other Target leaves NavigateUrl unset.
			switch (Target)
			{
				case 0:HyperLink_Person.NavigateUrl="/Familie/detail.aspx?id="+dr["lPerson"]+"&hide="+(bHide?"1":"0");break;
				case 1:HyperLink_Person.NavigateUrl="/Familie/baum.aspx?id="+dr["lPerson"]+"&hide="+(bHide?"1":"0");break;
				case 2:HyperLink_Person.NavigateUrl="/Familie/detail.aspx?id="+dr["lPerson"]+"&hide="+(bHide?"1":"0");break;
			}
			// Link text is the bold surname, the first name, the birth name in parentheses when it
			// differs, and the title if present, joined by non-breaking spaces. For example,
			// surname X, first name Y and birth name Z give "<b>X</b> &nbsp;Y&nbsp; (Z)".
			HyperLink_Person.Text = "<b>" + dr["sNachname"] + "</b> ";
			HyperLink_Person.Text += "&nbsp;";
			HyperLink_Person.Text += dr["sVorname"];
			HyperLink_Person.Text += "&nbsp;";
			HyperLink_Person.Text += GetGebName(dr);
			if ((dr["sTitel"]!=null) && (dr["sTitel"].ToString()!="")) HyperLink_Person.Text += "&nbsp;" + dr["sTitel"];
			// Only Target 0 appends the birth date to the link itself; Targets 1 and 2 show it in
			// the separate rows below instead.
			switch (Target)
			{
				case 0:HyperLink_Person.Text += " " + GetDate(dr["dtmGeburtstag"]);break;
				case 1:break;
				case 2:break;
			}
			tc1.Controls.Add(HyperLink_Person);
			tr.Cells.Add(tc);
			tr.Cells.Add(tc1);
			this.tablePerson.Rows.Add(tr);

			LiteralControl lc;
			// Targets 1 and 2 add one row per fact, and a row is skipped when all its parts format
			// to empty text. A person with no known birth date, no birth place and no differing
			// birth name therefore gets no * row.
			switch (Target)
			{
				case 1:case 2:
					lc = new LiteralControl();
					lc.Text = GetDate(dr["dtmGeburtstag"]) + GetOrt(dr["sGeburtsort"].ToString()) + GetGebName(dr);
					if (lc.Text!="")
					{
						tr = new TableRow();
						tc = new TableCell();
						tc.Width=0;
						tc.VerticalAlign = VerticalAlign.Top;
						tc.HorizontalAlign = HorizontalAlign.Right;
						tc1 = new TableCell();
						tc1.Width=Unit.Parse("100%");
						tc1.Controls.Add(lc);
						lc = new LiteralControl();
						lc.Text="*";
						tc.Controls.Add(lc);
						tr.Cells.Add(tc);
						tr.Cells.Add(tc1);
						this.tablePerson.Rows.Add(tr);
					}
					lc = new LiteralControl();
					lc.Text = GetDate(dr["dtmSterbetag"]) + GetOrt(dr["sSterbeort"].ToString());
					if (lc.Text!="")
					{
						tr = new TableRow();
						tc = new TableCell();
						tc.Width=0;
						tc.VerticalAlign = VerticalAlign.Top;
						tc.HorizontalAlign = HorizontalAlign.Right;
						tc1 = new TableCell();
						tc1.Width=Unit.Parse("100%");
						tc1.Controls.Add(lc);
						lc = new LiteralControl();
						lc.Text="†";
						tc.Controls.Add(lc);
						tr.Cells.Add(tc);
						tr.Cells.Add(tc1);
						this.tablePerson.Rows.Add(tr);
					}
					// Type 3 adds the start date and place of the relation under ∞, and its end
					// date under ≠, from dtmVon, sOrtVon and dtmBis.
					if (Type == 3)
					{
						lc = new LiteralControl();
						lc.Text = GetDate(dr["dtmVon"]) + GetOrt(dr["sOrtVon"].ToString());
						if (lc.Text!="")
						{
							tc1 = new TableCell();
							tc1.Width=Unit.Parse("100%");
							tc1.Controls.Add(lc);
							tc = new TableCell();
							tc.Width=0;
							tc.VerticalAlign = VerticalAlign.Top;
							tc.HorizontalAlign = HorizontalAlign.Right;
							lc = new LiteralControl();
							lc.Text="∞";
							tc.Controls.Add(lc);
							tr = new TableRow();
							tr.Cells.Add(tc);
							tr.Cells.Add(tc1);
							this.tablePerson.Rows.Add(tr);
						}
						lc = new LiteralControl();
						lc.Text = GetDate(dr["dtmBis"]);
						if (lc.Text!="")
						{
							tc1 = new TableCell();
							tc1.Width=Unit.Parse("100%");
							tc1.Controls.Add(lc);
							tc = new TableCell();
							tc.Width=0;
							tc.VerticalAlign = VerticalAlign.Top;
							tc.HorizontalAlign = HorizontalAlign.Right;
							lc = new LiteralControl();
							lc.Text="≠";
							tc.Controls.Add(lc);
							tr = new TableRow();
							tr.Cells.Add(tc);
							tr.Cells.Add(tc1);
							this.tablePerson.Rows.Add(tr);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Returns the date in the current culture's short date pattern. Null, DBNull (whose text
		/// is empty) and any text DateTime.Parse rejects all give "", so callers can concatenate
		/// the result without checks.
		/// </summary>
		string GetDate(object d)
		{
			string s="";
			if (d==null) return "";
			try{
			System.DateTime x = System.DateTime.Parse(d.ToString());
			s = x.ToString("d");
			}catch{s="";}
			return s;
		}

		/// <summary>
		/// Prefixes a non-empty place with " in ". An empty place stays empty and null becomes "",
		/// so a date with no place reads as the date alone.
		/// </summary>
		string GetOrt(string sOrt)
		{
			if (sOrt==null) return sOrt="";
			if (sOrt != "") sOrt = " in " + sOrt;
			return sOrt;
		}

		/// <summary>
		/// Compares text forms, so the birth name is hidden only when it matches the surname
		/// exactly, case included. Otherwise it is returned in parentheses with a leading space.
		/// </summary>
		string GetGebName(DataRow dr)
		{
			// Wenn der Geburtsname gleich lebt. Name ist, nichts anzeigen
			if (dr["sGebNachname"].ToString() == dr["sNachname"].ToString()) return "";
			return " (" + dr["sGebNachname"] + ")";
		}



	}

	/// <summary>
	/// A captioned column of people: the first row holds the Text label, and each following row
	/// holds one Person built with Target 2. Every entry therefore links to the detail page and can
	/// show birth and death rows.
	/// </summary>
	public class Persons
	{
		public Table tablePersons;
		private bool bHide;

		public Persons(string Text, DataTable dt, bool Zentral, int Type, bool bHide0)
		{
			tablePersons = new Table();
			bHide = bHide0;
			tablePersons.Width=Unit.Parse("100%");
			tablePersons.Height=Unit.Parse("100%");
			tablePersons.BorderWidth=1;
			tablePersons.BorderColor=System.Drawing.Color.FromName("White");
			// Zentral marks the group with the ZentralePerson class and a yellow-green caption
			// cell.
			tablePersons.Attributes.Add("Class",Zentral?"ZentralePerson":"");
			TableRow tr = new TableRow();
			TableCell tc = new TableCell();
			if (Zentral) tc.BackColor = Color.YellowGreen;
			Label l = new Label();
			l.Text = Text;
			l.Attributes.Add("Class","Relation");
			tc.Controls.Add(l);
			tr.Cells.Add(tc);
			tablePersons.Rows.Add(tr);
			Person p;

			for (int j=0; j<dt.Rows.Count; j++)
			{
				tr = new TableRow();
				tc = new TableCell();
				p = new Person(dt.Rows[j],Type,bHide,2,Zentral);
				tc.Controls.Add(p.tablePerson);
				tr.Cells.Add(tc);
				tablePersons.Rows.Add(tr);
			}
		}
	}

	/// <summary>
	/// Renders one row of the grouped residence list. A row with non-empty sAdresse is a heading or
	/// address line; any other row is a resident shown as a person link.
	/// </summary>
	public class Wohnort
	{
		public Table tableWohnort;
		private bool bHide;
		private int Target=0;

		public Wohnort(DataRow dr, int Type, bool bHide0, int Target0)
		{
			Target= Target0;
			bHide = bHide0;
			tableWohnort = new Table();
			tableWohnort.Width=Unit.Parse("100%");
			TableRow tr = new TableRow();
			tr.Width=Unit.Parse("100%");
			// sAdresse is filled by MakeTable for heading and address rows. Imported person rows
			// have no value there, whose text is empty, so they take the else branch.
			if (dr["sAdresse"].ToString()!="")
			{
				tableWohnort.BorderWidth=1;
				tableWohnort.BorderColor=System.Drawing.Color.FromName("White");
				TableCell tc = new TableCell();
				tc.Width=0;
				LiteralControl lc = new LiteralControl();
				lc.Text = dr["sAdresse"].ToString();
				// The heading text is already HTML built by MakeTable and is written out as is.
				tc.Attributes.Add("class","ZentralePerson");
				tc.Controls.Add(lc);
				tr.Cells.Add(tc);
			}
			else
			{
				tableWohnort.BorderWidth=0;
				tableWohnort.BorderColor=Color.Empty;
				TableCell tc = new TableCell();
				tc.Attributes.Add("class","");
				LiteralControl lc = new LiteralControl();
				// The spacer cell indents residents under their address line.
				lc.Text = "&nbsp;&nbsp;&nbsp;";
				tc.Controls.Add(lc);
				tr.Cells.Add(tc);

				TableCell tc1 = new TableCell();
				tc1.Attributes.Add("class","");
				tc1.Width=Unit.Parse("100%");
				// if Gender == male [Man] else [Wife]
				switch ((short)dr["iGeschlecht"])
				{
					case 1:tc1.Attributes.Add("Class","StyleMan");break;
					case 2:tc1.Attributes.Add("Class","StyleWife");break;
				}
				HyperLink HyperLink_Person = new HyperLink();
				HyperLink_Person.BorderWidth=0;
				HyperLink_Person.ImageUrl="";
				// Residents always link to the detail page, whatever Target holds.
				HyperLink_Person.NavigateUrl="/Familie/detail.aspx?id="+dr["lPerson"]+"&hide="+(bHide?"1":"0");
				HyperLink_Person.Target = "Familie";
				HyperLink_Person.Text = "<b>" + dr["sNachname"] + "</b> ";
				HyperLink_Person.Text += "&nbsp;";
				HyperLink_Person.Text += dr["sVorname"];
				HyperLink_Person.Text += "&nbsp;";
				HyperLink_Person.Text += GetGebName(dr);
				if ((dr["sTitel"]!=null) && (dr["sTitel"].ToString()!="")) HyperLink_Person.Text += "&nbsp;" + dr["sTitel"];
				tc1.Controls.Add(HyperLink_Person);

				tr.Cells.Add(tc1);
			}
			tableWohnort.Rows.Add(tr);
		}

		string GetDate(object d)
		{
			string s="";
			if (d==null) return "";
			try{
			System.DateTime x = System.DateTime.Parse(d.ToString());
			s = x.Month.ToString("00") + "." + x.Day.ToString("00") + ".";
			}catch{s="";}
			return s;
		}
		string GetGebName(DataRow dr)
		{
			// Wenn der Geburtsname gleich lebt. Name ist, nichts anzeigen
			if (dr["sGebNachname"].ToString() == dr["sNachname"].ToString()) return "";
			return " (" + dr["sGebNachname"] + ")";
		}


	}

	public class Wohnorte1 : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Panel Panel_Layout;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;

		/// <summary>
		/// Joins street, country with postcode, town and phone with spaces, and a postcode of 0
		/// drops the postcode part. Country D with postcode 12345 gives "street D-12345 town
		/// phone"; with postcode 0 it gives "street D town phone". MakeTable uses the result as its
		/// grouping key.
		/// </summary>
		protected string GetAdresse(DataRow dr)
		{
			return dr["sStraßeNr"] + " " + (((int)dr["lPLZ"]==0)?dr["sLand"]:
				( dr["sLand"] + "-" + dr["lPLZ"]) )+ " " + dr["sOrt"] + " " + dr["sTelefon"];
		}

		/// <summary>
		/// Returns a copy of the source with an added sAdresse column, where each person row is
		/// preceded by the headings it newly enters. It relies on the source being sorted by
		/// country, town and street, as GetWohnorte returns it; equal addresses that are not
		/// adjacent get a second address line. Example: residents A and B share an address in town
		/// T, and C lives elsewhere in T, all in country D. The result is Deutschland, T, address,
		/// A, B, address, C.
		/// </summary>
		protected DataTable MakeTable(ref DataTable dt_Quelle)
		{
			DataTable dt = dt_Quelle.Clone();
			dt.Columns.Add(new DataColumn("sAdresse",Type.GetType("System.String")));

			string s1="";
			string sLand = null;
			string sOrt = "";
			for (int i=0; i<dt_Quelle.Rows.Count; i++)
			{
				string s2 = GetAdresse(dt_Quelle.Rows[i]);
				// A changed address string starts a new address line; country and town headings
				// are added only when those values change as well.
				if (s1 != s2)
				{
					s1 = s2;
					// Starts from null, so the first row always produces a country heading, even
					// when sLand is empty; an empty sLand then shows the default heading text.
					if (sLand != dt_Quelle.Rows[i]["sLand"].ToString())
					{
						sLand= dt_Quelle.Rows[i]["sLand"].ToString();
						DataRow nrLand = dt.NewRow();
						switch (sLand)
						{
							case "A":nrLand["sAdresse"]="Österreich";break;
							case "CZ":nrLand["sAdresse"]="Tschechien";break;
							case "D":nrLand["sAdresse"]="Deutschland";break;
							default:nrLand["sAdresse"]="Land nicht angegeben";break;
						}
						// Heading rows hold markup in sAdresse and gender 0; Wohnort renders them
						// through the sAdresse branch and never reads their gender.
						nrLand["sAdresse"] = "<b><i><font size=+2>" + nrLand["sAdresse"] + "</font></i></b>";
						nrLand["iGeschlecht"] = 0;
						dt.Rows.Add(nrLand);
						// A new country starts its towns afresh.
						sOrt = null;
					}
					if (sOrt != dt_Quelle.Rows[i]["sOrt"].ToString())
					{
						sOrt= dt_Quelle.Rows[i]["sOrt"].ToString();
						DataRow nrOrt = dt.NewRow();
						nrOrt["sAdresse"] = "<b><i>" + sOrt + "</i></b>";
						nrOrt["iGeschlecht"] = 0;
						dt.Rows.Add(nrOrt);
					}
					// The address row follows any new headings and precedes the residents imported
					// below.
					DataRow nrAdresse = dt.NewRow();
					nrAdresse["sAdresse"] = s2;
					nrAdresse["iGeschlecht"] = 0;
					dt.Rows.Add(nrAdresse);
				}
				else
					dt.Rows[dt.Rows.Count-1]["sAdresse"] = DBNull.Value;

				// Every source row is imported after its headings, so each resident follows the
				// address line it belongs to.
				dt.ImportRow(dt_Quelle.Rows[i]);
			}
			return dt;
		}


		/// <summary>
		/// Loads one row per person and residence, joined with the address and person data. The
		/// ORDER BY supplies the grouping order MakeTable needs. Fill opens and closes the
		/// connection itself when it is closed.
		/// </summary>
		private DataTable GetWohnorte()
		{
			OleDbCommand oleDbSelectCommand1 = new OleDbCommand();

			oleDbSelectCommand1.CommandText="SELECT tblAdresse.sStraßeNr, tblAdresse.lPLZ, tblAdresse.sOrt, tblAdresse.sLand, tblAdresse.sTelefon, tblWohnort.dtmVon, tblWohnort.dtmBis, tblPerson.lPerson, tblPerson.sNachname, tblPerson.sVorname, tblPerson.sTitel, tblPerson.sGebNachname, tblPerson.iGeschlecht FROM (tblAdresse INNER JOIN tblWohnort ON tblAdresse.lAdresse = tblWohnort.lAdresse) INNER JOIN tblPerson ON tblWohnort.lPerson = tblPerson.lPerson ORDER BY tblAdresse.sLand, tblAdresse.sOrt, tblAdresse.sStraßeNr";
			oleDbSelectCommand1.Connection = oleDbConnection1;
			oleDbSelectCommand1.CommandType = System.Data.CommandType.Text;

			OleDbDataAdapter oleDbDataAdapter_Wohnorte = new OleDbDataAdapter();
			oleDbDataAdapter_Wohnorte.SelectCommand = oleDbSelectCommand1;

			DataTable dt = new DataTable( "Wohnort" );
			oleDbDataAdapter_Wohnorte.Fill(dt);
			return dt;
		}

		/// <summary>
		/// Settings must supply the connection string before the query runs. Hide runs after
		/// MakeTable, so it sees the heading rows as well as the people.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			FamilieSettings familieSettings = new FamilieSettings(this);
			oleDbConnection1 = new OleDbConnection();
			oleDbConnection1.ConnectionString = familieSettings.ConfigurationString;
			int intId = familieSettings.intId;
			boolHideNames = familieSettings.boolHideNames;

			DataTable dt = GetWohnorte();

			Layout L = new Layout();
			// The count in the title is taken before the grouping, so it counts the residences.
			L.MakeTitle(intId, ref Panel_Layout,4,boolHideNames,"Wohnorte (" + dt.Rows.Count + ")");
			dt = MakeTable(ref dt);
			if (boolHideNames) new Hide(ref dt);

			// The view has no sort or filter, so rows render in MakeTable's order.
			DataView dv = new DataView(dt);

			for (int i=0; i<dv.Count; i++)
			{
				Wohnort w = new Wohnort(dv[i].Row,0,boolHideNames,0);
				this.Panel_Layout.Controls.Add(w.tableWohnort);
			}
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Only a default; Page_Load overwrites it from the settings before any rendering.
		/// </summary>
		private bool boolHideNames = true;

	}

	/// <summary>
	/// A captioned table of residences: a Von/Bis/Adresse header row, then one row per DataTable
	/// row built by Wohnort.
	/// </summary>
	public class Wohnorte
	{
		public Table tableWohnorte;

		public Wohnorte(string Text, DataTable dt)
		{
			tableWohnorte = new Table();
			tableWohnorte.Width=Unit.Parse("100%");
			tableWohnorte.Height=Unit.Parse("100%");
			tableWohnorte.BorderWidth=1;
			tableWohnorte.BorderColor=System.Drawing.Color.FromName("White");
			TableRow tr = new TableRow();
			TableCell tc = new TableCell();
			Label l = new Label();
			l.Text = Text;
			l.Attributes.Add("Class","Relation");
			tc.Controls.Add(l);
			tr.Cells.Add(tc);
			tableWohnorte.Rows.Add(tr);
			Table t = new Table();
			t.Width=Unit.Parse("100%");
			t.BorderWidth=0;
			TableRow trx = new TableRow();
			TableCell tcx = new TableCell();
			tcx.Width=0;
			tcx.Attributes.Add("class","Relation");
			l = new Label();
			l.Text = "Von";
			tcx.Controls.Add(l);
			trx.Cells.Add(tcx);
			tcx = new TableCell();
			tcx.Width=0;
			tcx.Attributes.Add("class","Relation");
			l = new Label();
			l.Text = "Bis";
			tcx.Controls.Add(l);
			trx.Cells.Add(tcx);
			tcx = new TableCell();
			tcx.Attributes.Add("class","Relation");
			l = new Label();
			l.Text = "Adresse";
			tcx.Controls.Add(l);
			trx.Cells.Add(tcx);
			t.Rows.Add(trx);
			for (int j=0; j<dt.Rows.Count; j++)
			{
				t.Rows.Add(Wohnort(dt.Rows[j]));
			}
			tr = new TableRow();
			tc = new TableCell();
			tc.Controls.Add(t);
			tr.Cells.Add(tc);
			tableWohnorte.Rows.Add(tr);
		}
		/// <summary>
		/// Returns a three-cell row: from date, to date, and the raw address fields joined by
		/// spaces. Unlike GetAdresse on the page, the postcode is always shown, even when it is 0.
		/// </summary>
		public TableRow Wohnort(DataRow dr)
		{
			TableRow tr = new TableRow();
			tr.Width=Unit.Parse("100%");
			LiteralControl lc;

			TableCell tc = new TableCell();
			tc.Width=0;
			tc.VerticalAlign = VerticalAlign.Top;
			lc = new LiteralControl();
			lc.Text = GetDate(dr["dtmVon"]);
			tc.Controls.Add(lc);
			tr.Cells.Add(tc);
		
			tc = new TableCell();
			tc.Width=0;
			tc.VerticalAlign = VerticalAlign.Top;
			lc = new LiteralControl();
			lc.Text = GetDate(dr["dtmBis"]);
			tc.Controls.Add(lc);
			tr.Cells.Add(tc);
		
			tc = new TableCell();
			tc.Width=Unit.Parse("100%");
			tc.VerticalAlign = VerticalAlign.Top;
			lc = new LiteralControl();
			lc.Text = dr["sStraßeNr"].ToString() + " " + dr["sLand"].ToString() + " " + dr["lPLZ"].ToString() + " " + dr["sOrt"].ToString() + " " + dr["sTelefon"].ToString();
			tc.Controls.Add(lc);
			tr.Cells.Add(tc);
			return tr;
		}
		/// <summary>
		/// A null value reaches d.ToString() and throws, which the catch turns into "". Null,
		/// DBNull and unparseable values therefore all give "".
		/// </summary>
		string GetDate(object d)
		{
			string s="";
			if (d==null) s="";
			try{
			System.DateTime x = System.DateTime.Parse(d.ToString());
			s = x.ToString("d");
			}catch{s="";}
			return s;
		}
	}

	/// <summary>
	/// A page whose load handler adds no controls; only the designer wiring is present.
	/// </summary>
	public class Chronik : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}

	public class info : System.Web.UI.Page
	{
		protected System.Data.OleDb.OleDbConnection oleDbConnection1;
		protected System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter_FamilienNamen;
		protected System.Data.OleDb.OleDbCommand oleDbCommand_FamilienNamen;
		protected System.Web.UI.WebControls.Panel Panel_Layout;
		/// <summary>
		/// Counts people per birth surname, sorted by name. The HAVING clause drops the "?" group,
		/// and a null name fails that comparison too, so its group also drops out.
		/// </summary>
		private System.Data.DataTable GetFamilienNamen()
		{
			OleDbCommand oleDbSelectCommand1 = new OleDbCommand();

			oleDbSelectCommand1.CommandText="SELECT tblPerson.sGebNachname, Count(tblPerson.sGebNachname) AS AnzahlvonsGebNachname FROM tblPerson GROUP BY tblPerson.sGebNachname HAVING (((tblPerson.sGebNachname)<>\"?\")) ORDER BY tblPerson.sGebNachname";
			oleDbSelectCommand1.Connection = oleDbConnection1;
			oleDbSelectCommand1.CommandType = System.Data.CommandType.Text;

			OleDbDataAdapter oleDbDataAdapter_FamilienNamen = new OleDbDataAdapter();
			oleDbDataAdapter_FamilienNamen.SelectCommand = oleDbSelectCommand1;

			DataTable dt = new DataTable( "FamilienNamen" );
			oleDbDataAdapter_FamilienNamen.Fill(dt);
			return dt;
		}

		/// <summary>
		/// Builds a single comma-separated text: rows A with count 3 and B with count 1 give "A
		/// (3), B (1)". The title shows the number of distinct names, not the number of people.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			FamilieSettings familieSettings = new FamilieSettings(this);
			oleDbConnection1 = new OleDbConnection();
			oleDbConnection1.ConnectionString = familieSettings.ConfigurationString;
			int intId = familieSettings.intId;
			bool boolHideNames = familieSettings.boolHideNames;

			DataTable dt = GetFamilienNamen();

			Layout L = new Layout();
			L.MakeTitle(intId, ref Panel_Layout,8,boolHideNames,"Erfasste Familiennamen (" + dt.Rows.Count + ")");
			string s = "";
			for (int i=0; i<dt.Rows.Count; i++)
			{
				// The separator goes before every entry except the first, so the text has no
				// leading or trailing comma.
				if (i!=0) s += ", " ;
				s += dt.Rows[i]["sGebNachname"] + " (" +  dt.Rows[i]["AnzahlvonsGebNachname"] + ")" ;
			}
			// Show Content
			this.Panel_Layout.Controls.Add(new LiteralControl(s));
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
