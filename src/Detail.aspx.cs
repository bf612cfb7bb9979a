/*
 * Builds a detail page for one person: Page_Load reads settings, creates the OleDb connection
 * shared by every query helper, lays out a three-row grid and fills its cells with tables for the
 * person, parents, siblings, partners, children, residences and events. Each Get method runs
 * parameterized selects through a fresh adapter on that shared connection, and the person-related
 * ones pass their rows through HideNames. The connection and boolHideNames must be set in
 * Page_Load before any Get method runs. A person not found or a gender value other than 1 or 2
 * writes an error line and ends the response.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace familie
{
	/// <summary>
	/// Summary description for Detail.
	/// </summary>
	public class Detail : System.Web.UI.Page
	{
		/// <summary>
		/// Rewrites surname columns in place through Hide only when boolHideNames is set; otherwise
		/// the table is returned as filled.
		/// </summary>
		private void HideNames(ref DataTable dt)
		{
			if (boolHideNames)
			{
				new Hide(ref dt);
			}
		}

		/// <summary>
		/// Returns the matching tblPerson row or an empty table; Page_Load relies on the row count
		/// to detect an unknown id.
		/// </summary>
		private DataTable GetPerson(int intId)
		{
			System.Data.OleDb.OleDbCommand oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			oleDbSelectCommand1.CommandText="SELECT tblPerson.* FROM tblPerson WHERE ((lPerson)=@Id)";
			oleDbSelectCommand1.Connection=oleDbConnection1;
			oleDbSelectCommand1.CommandType=System.Data.CommandType.Text;
			System.Data.OleDb.OleDbParameter oleDbParameterId=new OleDbParameter("@Id",System.Data.OleDb.OleDbType.Integer);
			oleDbParameterId.Value=intId;
			oleDbSelectCommand1.Parameters.Add(oleDbParameterId);
			System.Data.OleDb.OleDbDataAdapter objDataAdapter=new OleDbDataAdapter();
			objDataAdapter.SelectCommand=oleDbSelectCommand1;
			DataTable dt=new DataTable("Person");
			objDataAdapter.Fill(dt);
			HideNames(ref dt);
			return(dt);
		}

		/// <summary>
		/// Collects siblings in two passes, one through a shared lMutter and one through a shared
		/// lVater, and merges them so a person reached by both passes appears once.
		/// </summary>
		private DataTable GetSiblings(int intId)
		{
			System.Data.OleDb.OleDbCommand oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			// The self-join pairs the given person with every row having the same mother; the <>0
			// test keeps people with no recorded mother from matching each other, and the last
			// condition drops the person itself.
			oleDbSelectCommand1.CommandText="SELECT tblPerson_1.* "+
				"FROM tblPerson INNER JOIN tblPerson AS tblPerson_1 "+
				"ON tblPerson.lMutter = tblPerson_1.lMutter "+
				"WHERE ((tblPerson.lPerson)=@Id) AND ((tblPerson.lMutter)<>0) AND ((tblPerson_1.lPerson)<>@Id)";
			oleDbSelectCommand1.Connection=oleDbConnection1;
			oleDbSelectCommand1.CommandType=System.Data.CommandType.Text;
			System.Data.OleDb.OleDbParameter oleDbParameterId=new OleDbParameter("@Id",System.Data.OleDb.OleDbType.Integer);
			oleDbParameterId.Value=intId;
			oleDbSelectCommand1.Parameters.Add(oleDbParameterId);
			System.Data.OleDb.OleDbDataAdapter objDataAdapter=new OleDbDataAdapter();
			objDataAdapter.SelectCommand=oleDbSelectCommand1;
			DataTable dt1=new DataTable("Siblings");
			objDataAdapter.Fill(dt1);

			// Same join as above but on lVater, filled into a separate table so the two results
			// can be merged.
			oleDbSelectCommand1.CommandText="SELECT tblPerson_1.* "+
				"FROM tblPerson INNER JOIN tblPerson AS tblPerson_1 "+
				"ON tblPerson.lVater = tblPerson_1.lVater "+
				"WHERE ((tblPerson.lPerson)=@Id) AND ((tblPerson.lVater)<>0) AND ((tblPerson_1.lPerson)<>@Id)";
			oleDbParameterId=new OleDbParameter("@Id",System.Data.OleDb.OleDbType.Integer);
			oleDbParameterId.Value=intId;
			oleDbSelectCommand1.Parameters.Add(oleDbParameterId);
			objDataAdapter.SelectCommand=oleDbSelectCommand1;
			DataTable dt2=new DataTable("Siblings");
			objDataAdapter.Fill(dt2);

			// Adds each father-side row only when its lPerson is not already in the mother-side
			// table. Example: with a full sibling 7 in both lists and a paternal half sibling 9
			// only in dt2, dt1 gains row 9 and keeps a single row 7.
			for (int i=0;i<dt2.Rows.Count; i++)
			{
				bool found=false;
				for (int j=0;j<dt1.Rows.Count; j++)
				{
					if ((int)dt2.Rows[i]["lPerson"]==(int)dt1.Rows[j]["lPerson"])
					{
						found=true;
						break;
					}
				}
				if (!found) dt1.ImportRow(dt2.Rows[i]);
			}
			HideNames(ref dt1);
			return(dt1);
		}

		/// <summary>
		/// intGender picks the direction of tblPartner: 1 matches the id in lMann and returns the
		/// person rows joined through lFrau, 2 does the reverse.
		/// </summary>
		private DataTable GetPartner(int intId, int intGender)
		{
			System.Data.OleDb.OleDbCommand oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			switch (intGender)
			{
				case 1: oleDbSelectCommand1.CommandText="SELECT tblPerson.*, tblPartner.* FROM tblPartner "+
					"INNER JOIN tblPerson ON tblPartner.lFrau = tblPerson.lPerson "+
					"WHERE ((tblPartner.lMann)=@Id)";
					break;
				case 2: oleDbSelectCommand1.CommandText="SELECT tblPerson.*, tblPartner.* FROM tblPartner "+
					"INNER JOIN tblPerson ON tblPartner.lMann = tblPerson.lPerson "+
					"WHERE ((tblPartner.lFrau)=@Id)";
					break;
				// Response.End stops the page here, so the command is never run without a text.
				default: Response.Write("Fehler: id:"+intId.ToString()+" Wrong Gender!<br>");Response.Flush();Response.End(); break;
			}
			oleDbSelectCommand1.Connection=oleDbConnection1;
			oleDbSelectCommand1.CommandType=System.Data.CommandType.Text;
			System.Data.OleDb.OleDbParameter oleDbParameterId=new OleDbParameter("@Id",System.Data.OleDb.OleDbType.Integer);
			oleDbParameterId.Value=intId;
			oleDbSelectCommand1.Parameters.Add(oleDbParameterId);
			System.Data.OleDb.OleDbDataAdapter objDataAdapter=new OleDbDataAdapter();
			objDataAdapter.SelectCommand=oleDbSelectCommand1;
			DataTable dt=new DataTable("Partner");
			objDataAdapter.Fill(dt);
			HideNames(ref dt);
			return(dt);
		}

		/// <summary>
		/// Returns the children of the given parent, each preceded by that child's partners, in one
		/// table ready for display.
		/// </summary>
		private DataTable GetChildren(int intId, int intGender)
		{
			System.Data.OleDb.OleDbCommand oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			switch (intGender)
			{
				// intGender 1 searches children by lVater and 2 by lMutter, so the parent's gender
				// decides which column holds its id.
				case 1: oleDbSelectCommand1.CommandText="SELECT * FROM tblPerson WHERE (tblPerson.lVater = @Id)";
					break;
				case 2: oleDbSelectCommand1.CommandText="SELECT * FROM tblPerson WHERE (tblPerson.lMutter = @Id)";
					break;
				default: Response.Write("Fehler: id:"+intId.ToString()+" Gender:"+intGender.ToString()+"<br>");Response.Flush();Response.End(); break;
			}
			oleDbSelectCommand1.Connection=oleDbConnection1;
			oleDbSelectCommand1.CommandType=System.Data.CommandType.Text;
			System.Data.OleDb.OleDbParameter oleDbParameterId=new OleDbParameter("@Id",System.Data.OleDb.OleDbType.Integer);
			oleDbParameterId.Value=intId;
			oleDbSelectCommand1.Parameters.Add(oleDbParameterId);
			System.Data.OleDb.OleDbDataAdapter objDataAdapter=new OleDbDataAdapter();
			objDataAdapter.SelectCommand=oleDbSelectCommand1;
			DataTable dt=new DataTable("Children");
			objDataAdapter.Fill(dt);
			// Level and Sequence are added with no values; Type defaults to 0 so child rows are
			// told apart from partner rows set to 1 below.
			dt.Columns.Add("Level",System.Type.GetType("System.Int32"));
			dt.Columns.Add("Sequence",System.Type.GetType("System.Int32"));
			DataColumn dc=new DataColumn("Type",System.Type.GetType("System.Int32"));
			dc.DefaultValue=0;
			dt.Columns.Add(dc);

			// Clone copies only the schema, so dtNew starts empty with the extended columns.
			DataTable dtNew=dt.Clone();
			for (int i=0;i<dt.Rows.Count; i++)
			{
				// iGeschlecht is read as a short, matching the Int16 cast in Page_Load; a child
				// whose value is neither 1 nor 2 ends the response inside GetPartner.
				DataTable dtPartner=GetPartner((int)dt.Rows[i]["lPerson"],(short)dt.Rows[i]["iGeschlecht"]);
				if (dtPartner.Rows.Count >0)
				{
					for (int j=0;j<dtPartner.Rows.Count; j++)
					{
						dtNew.ImportRow(dtPartner.Rows[j]);
						// The row just imported is the last one in dtNew, so this marks it as a
						// partner row.
						dtNew.Rows[dtNew.Rows.Count-1]["Type"]=1;
					}
				}
				// The child row is imported after its partners and keeps Type 0.
				dtNew.ImportRow(dt.Rows[i]);
			}
			HideNames(ref dtNew);
			return(dtNew);
		}
		/// <summary>
		/// Returns the residence links of the person joined with their address rows, newest dtmVon
		/// first; names are not passed through HideNames.
		/// </summary>
		private DataTable GetWohnorte(int intId)
		{
			System.Data.OleDb.OleDbCommand oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			oleDbSelectCommand1.CommandText="SELECT tblWohnort.*, tblAdresse.* "+
				"FROM tblAdresse INNER JOIN tblWohnort "+
				"ON tblAdresse.lAdresse = tblWohnort.lAdresse "+
				"WHERE (((tblWohnort.lPerson)=@Id)) ORDER BY tblWohnort.dtmVon DESC";
			oleDbSelectCommand1.Connection=oleDbConnection1;
			oleDbSelectCommand1.CommandType=System.Data.CommandType.Text;
			System.Data.OleDb.OleDbParameter oleDbParameterId=new OleDbParameter("@Id",System.Data.OleDb.OleDbType.Integer);
			oleDbParameterId.Value=intId;
			oleDbSelectCommand1.Parameters.Add(oleDbParameterId);
			System.Data.OleDb.OleDbDataAdapter objDataAdapter=new OleDbDataAdapter();
			objDataAdapter.SelectCommand=oleDbSelectCommand1;
			DataTable dt=new DataTable("Wohnorte");
			objDataAdapter.Fill(dt);
			return(dt);	
		}
		/// <summary>
		/// Returns the event rows of the person ordered by dtmVon descending, which is the order
		/// Ereignisse displays them.
		/// </summary>
		private DataTable GetEreignisse(int intId)
		{
			System.Data.OleDb.OleDbCommand oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			oleDbSelectCommand1.CommandText="SELECT tblEreignis.* FROM tblEreignis WHERE (lPerson=@Id) ORDER BY tblEreignis.dtmVon DESC";
			oleDbSelectCommand1.Connection=oleDbConnection1;
			oleDbSelectCommand1.CommandType=System.Data.CommandType.Text;
			System.Data.OleDb.OleDbParameter oleDbParameterId=new OleDbParameter("@Id",System.Data.OleDb.OleDbType.Integer);
			oleDbParameterId.Value=intId;
			oleDbSelectCommand1.Parameters.Add(oleDbParameterId);
			System.Data.OleDb.OleDbDataAdapter objDataAdapter=new OleDbDataAdapter();
			objDataAdapter.SelectCommand=oleDbSelectCommand1;
			DataTable dt=new DataTable("Ereignisse");
			objDataAdapter.Fill(dt);
			return(dt);	
		}

		protected Person Person_Zentral;

		/// <summary>
		/// Order matters: the connection and hide flag come first because every Get method below
		/// uses them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			FamilieSettings familieSettings = new FamilieSettings(this);
			
			// DataAdapter.Fill opens and closes a closed connection itself, so the connection is
			// never opened here.
			oleDbConnection1=new System.Data.OleDb.OleDbConnection();
			oleDbConnection1.ConnectionString=familieSettings.ConfigurationString;

			int intId=familieSettings.intId;
			boolHideNames=familieSettings.boolHideNames;

			Layout L=new Layout();
			// The title is placed on Panel_Layout before the grid, so it renders above it.
			L.MakeTitle(intId, ref this.Panel_Layout,2,boolHideNames,"Detailansicht");
			Table t1=new Table();
			t1.BorderWidth=0;
			t1.Width=10;
			
			TableRow tr1=new TableRow();
			TableCell tc1=new TableCell();
			tc1.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
			tr1.Cells.Add(tc1);
			tc1=new TableCell();
			tc1.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
			tr1.Cells.Add(tc1);
			tc1=new TableCell();
			tc1.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
			// The third and fourth cells of the first row span all three rows, giving residences
			// and events full-height columns beside the family grid.
			tc1.RowSpan=3;
			tr1.Cells.Add(tc1);
			tc1=new TableCell();
			tc1.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
			tc1.RowSpan=3;
			tr1.Cells.Add(tc1);
			t1.Rows.Add(tr1);

			TableRow tr2=new TableRow();
			tc1=new TableCell();
			tc1.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
			tr2.Cells.Add(tc1);
			tc1=new TableCell();
			tc1.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
			tr2.Cells.Add(tc1);
			t1.Rows.Add(tr2);

			TableRow tr3=new TableRow();
			tc1=new TableCell();
			tc1.VerticalAlign = System.Web.UI.WebControls.VerticalAlign.Top;
			tr3.Cells.Add(tc1);
			tc1=new TableCell();
			tr3.Cells.Add(tc1);
			t1.Rows.Add(tr3);

			// Grid: row 0 holds father and mother, row 1 the central person and siblings, row 2
			// partners and children, with the two tall cells on the right.
			this.Panel_Layout.Controls.Add(t1);

			DataTable dt=GetPerson(intId);
			// Response.End halts the request, so reading Rows[0] below only happens when the
			// person exists.
			if (dt.Rows.Count==0)
			{
				Response.Write("Fehler: id:"+intId.ToString()+" nicht gefunden<br>");Response.Flush();Response.End();
			}
			// A parent id of 0 means no parent is recorded, and the matching table is then
			// skipped.
			int iVater=(int)dt.Rows[0]["lVater"];
			int iMutter=(int)dt.Rows[0]["lMutter"];
			int intGeschlecht=(Int16)dt.Rows[0]["iGeschlecht"];

			// Every Persons table receives boolHideNames so it can apply the same setting as the
			// data queries.
			t1.Rows[1].Cells[0].Controls.Add(new Persons("Zentrale Person", dt, true, 0, boolHideNames).tablePersons);
			if (iVater != 0) t1.Rows[0].Cells[0].Controls.Add(new Persons("Vater", GetPerson(iVater), false, 0, boolHideNames).tablePersons);
			if (iMutter != 0) t1.Rows[0].Cells[1].Controls.Add(new Persons("Mutter", GetPerson(iMutter), false, 0, boolHideNames).tablePersons);
			t1.Rows[2].Cells[0].Controls.Add(new Persons("Partner", GetPartner(intId,intGeschlecht), false, 3, boolHideNames).tablePersons);
			t1.Rows[2].Cells[1].Controls.Add(new Persons("Kinder + Partner", GetChildren(intId,intGeschlecht), false, 1, boolHideNames).tablePersons);
			t1.Rows[1].Cells[1].Controls.Add(new Persons("Geschwister", GetSiblings(intId), false, 2, boolHideNames).tablePersons);

			// Residences and events go into the two row-spanning cells of the first row.
			DataTable dtWohnorte=	GetWohnorte(intId);
			t1.Rows[0].Cells[2].Controls.Add(new Wohnorte("Wohnorte", dtWohnorte).tableWohnorte);

			DataTable dtEreignisse=	GetEreignisse(intId);
			t1.Rows[0].Cells[3].Controls.Add(new Ereignisse("Ereignisse", dtEreignisse).tableEreignisse);

		}


		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires Page_Load to Load before base.OnInit runs.
		/// </summary>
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
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbInsertCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbUpdateCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDeleteCommand1 = new System.Data.OleDb.OleDbCommand();
			this.oleDbDataAdapter_Person = new System.Data.OleDb.OleDbDataAdapter();
			// 
			// oleDbDataAdapter_Person
			// 
			this.oleDbDataAdapter_Person.DeleteCommand = this.oleDbDeleteCommand1;
			this.oleDbDataAdapter_Person.InsertCommand = this.oleDbInsertCommand1;
			this.oleDbDataAdapter_Person.SelectCommand = this.oleDbSelectCommand1;
			this.oleDbDataAdapter_Person.UpdateCommand = this.oleDbUpdateCommand1;
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		protected System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		protected System.Data.OleDb.OleDbCommand oleDbInsertCommand1;
		protected System.Data.OleDb.OleDbCommand oleDbUpdateCommand1;
		protected System.Data.OleDb.OleDbCommand oleDbDeleteCommand1;
		protected System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter_Person;
		/// <summary>
		/// Assigned in Page_Load for each request and shared by all Get methods.
		/// </summary>
		protected System.Data.OleDb.OleDbConnection oleDbConnection1;
		protected System.Web.UI.WebControls.Repeater Repeater_Person;
		protected System.Web.UI.WebControls.Repeater Repeater_Vater;
		protected System.Web.UI.WebControls.Repeater Repeater_Mutter;
		protected System.Web.UI.WebControls.Repeater Repeater_Kinder;
		protected System.Web.UI.WebControls.Repeater Repeater_Partner;
		protected System.Web.UI.WebControls.Repeater Repeater_Geschwister;
		protected System.Web.UI.WebControls.Panel Panel_Layout;
		/// <summary>
		/// Defaults to hiding and is overwritten from the settings on each load.
		/// </summary>
		protected bool boolHideNames=true;
}
}
