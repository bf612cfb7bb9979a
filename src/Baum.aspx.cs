/*
 * Builds the tree view for one person. Page_Load reads the id and the name-hiding flag from
 * FamilieSettings. GetPredecessors then walks parents recursively and GetSuccessors walks children
 * recursively, both appending rows to the shared dt_Family table. Each row is tagged with a Level
 * (generation: positive above, negative below), a Sequence (ordering key) and a Type (0 for the
 * line itself, 1 partner, 2 sibling). The counter fields carry state between the recursive calls,
 * so GetPredecessors must run first: it resets Sequence, replaces dt_Family and sets intGender0. A
 * DataView sorted by Sequence is then split by sign and rendered by MakeFamilyTable.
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
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class Baum : System.Web.UI.Page
	{
		/// <summary>
		/// Created in Page_Load from the settings' connection string and never opened explicitly,
		/// because OleDbDataAdapter.Fill opens a closed connection and closes it again after each
		/// query.
		/// </summary>
		protected System.Data.OleDb.OleDbConnection oleDbConnection1;
		/// <summary>
		/// Collects every row shown on the page. GetPredecessors replaces it at level 0 with a copy
		/// of the start person's table, so it carries the Level, Sequence and Type columns that all
		/// later imports rely on.
		/// </summary>
		protected System.Data.DataTable dt_Family;
		protected System.Web.UI.WebControls.Panel Panel_Layout;

		protected System.Web.UI.WebControls.Literal Literal1;
		
		/// <summary>
		/// Gender code of the start person (1 or 2, as in the GetPartner cases), set by
		/// GetPredecessors and passed to GetSuccessors. If the start person is not found it stays
		/// 0, and GetChildren then ends the response with its error text.
		/// </summary>
		protected int intGender0=0;

		/// <summary>
		/// Replaced in Page_Load by the value from FamilieSettings and handed to every Person built
		/// in MakePersonRow.
		/// </summary>
		private bool boolHideNames=true;
		
		/// <summary>
		/// Deepest ancestor generation (positive) and deepest descendant generation (negative);
		/// they size the predecessor and successor tables. With no ancestors or no descendants they
		/// stay 0.
		/// </summary>
		protected int maxLevel=0;
		protected int minLevel=0;
		
		/// <summary>
		/// Sequence is a running counter shared by the recursive walks: the start person and
		/// partners get 0, ancestors 1, 2, 3… in visiting order, and descendants ever lower
		/// negative values. maxSequence and minSequence record the extremes.
		/// </summary>
		protected int maxSequence=0;
		protected int minSequence=0;
		protected int Sequence=0;
		
		/// <summary>
		/// Loads one person by lPerson and adds Level 0, the current Sequence and Type 0. Only when
		/// intLevel is 0 are the person's partners appended with Type 1. An unknown id returns an
		/// empty table without the three extra columns.
		/// </summary>
		private DataTable GetPerson(int intId,int intLevel)
		{
			OleDbCommand Command = new OleDbCommand();
			Command.CommandText="SELECT * FROM tblPerson WHERE (tblPerson.lPerson = @Id)";
			Command.Connection=oleDbConnection1;
			Command.CommandType=CommandType.Text;

			OleDbParameter param = new OleDbParameter("@Id",OleDbType.UnsignedInt);
			param.Value=intId;
			Command.Parameters.Add(param);

			OleDbDataAdapter DataAdapter = new OleDbDataAdapter();
			DataAdapter.SelectCommand=Command;
			
			DataTable dtPerson = new DataTable("Person");
			DataAdapter.Fill(dtPerson);

			if(dtPerson.Rows.Count>0)		
			{
				dtPerson.Columns.Add("Level",Type.GetType("System.Int32"));
				// Right after Fill the fetched person is the last row, so Rows.Count-1 addresses
				// it.
				dtPerson.Rows[dtPerson.Rows.Count-1]["Level"]=0;

				dtPerson.Columns.Add("Sequence",Type.GetType("System.Int32"));
				dtPerson.Rows[dtPerson.Rows.Count-1]["Sequence"]=Sequence;
				
				DataColumn dc = new DataColumn("Type",Type.GetType("System.Int32"));
				dc.DefaultValue=0;
				dtPerson.Columns.Add(dc);
				dtPerson.Rows[dtPerson.Rows.Count-1]["Type"]=0;
				if(intLevel==0)
				{
					// The unboxing cast requires iGeschlecht to arrive as a 16-bit integer; any
					// other column type throws InvalidCastException.
					DataTable dtPartner=GetPartner(intId,(short)dtPerson.Rows[0]["iGeschlecht"]);
					if(dtPartner.Rows.Count>0)
						for(int i=0;i<dtPartner.Rows.Count;i++)
						{
							// ImportRow copies the partner into this wider schema. The partner's
							// Level and Sequence stay empty here and are filled by GetPredecessors
							// for every level-0 row.
							dtPerson.ImportRow(dtPartner.Rows[i]);
							dtPerson.Rows[dtPerson.Rows.Count-1]["Type"]=1;
						}
				}
			}
			return dtPerson;
		}	

		/// <summary>
		/// Collects siblings through a shared mother and, separately, a shared father, excluding
		/// the person itself and ignoring parent id 0. A sibling returned by both queries is kept
		/// once, matched by lPerson. Every row gets the given Level and Type 2, with Sequence left
		/// empty.
		/// </summary>
		private DataTable GetSiblings(int intId,int intLevel)
		{
			OleDbCommand Command = new OleDbCommand();
			Command.CommandText="SELECT tblPerson_1.* FROM tblPerson INNER JOIN tblPerson AS tblPerson_1 ON tblPerson.lMutter = tblPerson_1.lMutter WHERE ((tblPerson.lPerson)=@Id) AND ((tblPerson.lMutter)<>0) AND ((tblPerson_1.lPerson)<>@Id)";
			Command.Connection=oleDbConnection1;
			Command.CommandType=CommandType.Text;

			OleDbParameter param = new OleDbParameter("@Id",OleDbType.UnsignedInt);
			param.Value=intId;
			Command.Parameters.Add(param);

			OleDbDataAdapter DataAdapter = new OleDbDataAdapter();
			DataAdapter.SelectCommand=Command;
			
			DataTable dtSibling = new DataTable("Siblings");
			DataAdapter.Fill(dtSibling);

			// The same command object is reused for the father query with a freshly added @Id
			// parameter.
			Command.CommandText="SELECT tblPerson_1.* FROM tblPerson INNER JOIN tblPerson AS tblPerson_1 ON tblPerson.lVater = tblPerson_1.lVater WHERE ((tblPerson.lPerson)=@Id) AND ((tblPerson.lVater)<>0) AND ((tblPerson_1.lPerson)<>@Id)";
			param = new OleDbParameter("@Id",OleDbType.UnsignedInt);
			param.Value=intId;
			Command.Parameters.Add(param);
			DataAdapter.SelectCommand=Command;
			
			DataTable dt = new DataTable("Siblings");
			DataAdapter.Fill(dt);

			// Merges the father-side rows into dtSibling, skipping any lPerson already present
			// from the mother side.
			for(int i=0;i<dt.Rows.Count;i++)
			{
				bool found=false;
				for(int j=0;j<dtSibling.Rows.Count;j++)
					if((int)dt.Rows[i]["lPerson"]==(int)dtSibling.Rows[j]["lPerson"])
					{
						found=true;
						break;
					}
				if(found==false)
					dtSibling.ImportRow(dt.Rows[i]);
			}

			dtSibling.Columns.Add("Level",Type.GetType("System.Int32"));
			dtSibling.Columns.Add("Sequence",Type.GetType("System.Int32"));
			DataColumn dc = new DataColumn("Type",Type.GetType("System.Int32"));
			dc.DefaultValue=0;
			dtSibling.Columns.Add(dc);
			for(int i=0;i<dtSibling.Rows.Count;i++)
			{
				dtSibling.Rows[i]["Level"]=intLevel;
				dtSibling.Rows[i]["Type"]=2;
			}

			return dtSibling;
		}	
		
		/// <summary>
		/// Returns a person's partner rows from tblPartner: the lFrau side for gender 1, the lMann
		/// side for gender 2. Any other gender writes an error and calls Response.End, which aborts
		/// the request, so the query below is not reached.
		/// </summary>
		private DataTable GetPartner(int intId, int intGender)
		{
			OleDbCommand Command = new OleDbCommand();

			switch(intGender)
			{
				// Mann
				case 1:
					Command.CommandText="SELECT tblPerson.* FROM tblPartner INNER JOIN tblPerson ON tblPartner.lFrau = tblPerson.lPerson WHERE ((tblPartner.lMann)=@Id)";
					break;
				// Frau	
				case 2:
					Command.CommandText="SELECT tblPerson.* FROM tblPartner INNER JOIN tblPerson ON tblPartner.lMann = tblPerson.lPerson WHERE ((tblPartner.lFrau)=@Id)";
					break;
				default:
					Response.Write("Fehler: id:"+intId+" Wrong Gender!<br>");
					Response.Flush();
					Response.End();
					break;
			}
			Command.Connection=oleDbConnection1;
			Command.CommandType=CommandType.Text;

			OleDbParameter param = new OleDbParameter("@Id",OleDbType.UnsignedInt);
			param.Value=intId;
			Command.Parameters.Add(param);

			OleDbDataAdapter DataAdapter = new OleDbDataAdapter();
			DataAdapter.SelectCommand=Command;
			
			DataTable dtPartner = new DataTable("Partner");
			DataAdapter.Fill(dtPartner);

			return dtPartner;
		}	
		
		/// <summary>
		/// Returns a person's children, found through lVater for gender 1 or lMutter for gender 2,
		/// each preceded by that child's partners (Type 1). Partners come first because
		/// GetSuccessors gives every later row a lower Sequence. After the ascending sort the child
		/// therefore precedes its partners, so MakeFamilyTable opens the child's box first and
		/// appends the partners to it.
		/// </summary>
		private DataTable GetChildren(int intId,int intGender)
		{
			OleDbCommand Command = new OleDbCommand();

			switch(intGender)
			{
				// Mann
				case 1:
					Command.CommandText="SELECT * FROM tblPerson WHERE (tblPerson.lVater = @Id)";
					break;
				// Frau	
				case 2:
					Command.CommandText="SELECT * FROM tblPerson WHERE (tblPerson.lMutter = @Id)";
					break;
				default:
					Response.Write("Fehler: id:"+intId+" Gender:"+intGender+"<br>");
					Response.Flush();
					Response.End();
					break;
			}
			Command.Connection=oleDbConnection1;
			Command.CommandType=CommandType.Text;

			OleDbParameter param = new OleDbParameter("@Id",OleDbType.UnsignedInt);
			param.Value=intId;
			Command.Parameters.Add(param);

			OleDbDataAdapter DataAdapter = new OleDbDataAdapter();
			DataAdapter.SelectCommand=Command;
			
			DataTable dtChildren = new DataTable("Children");
			DataAdapter.Fill(dtChildren);

			// The columns are added after Fill, so the fetched children read the Type default of
			// 0; GetSuccessors recurses only into rows with Type 0.
			dtChildren.Columns.Add("Level",Type.GetType("System.Int32"));
			dtChildren.Columns.Add("Sequence",Type.GetType("System.Int32"));
			DataColumn dc = new DataColumn("Type",Type.GetType("System.Int32"));
			dc.DefaultValue=0;
			dtChildren.Columns.Add(dc);
			// Clone copies only the schema, including the three added columns; rows are then
			// re-imported in partner-then-child order.
			DataTable dtRet=dtChildren.Clone();
			for(int i=0;i<dtChildren.Rows.Count;i++)
			{
				// Each child's own gender selects the partner query; a child with a gender other
				// than 1 or 2 ends the response inside GetPartner.
				DataTable dtPartner=GetPartner((int)dtChildren.Rows[i]["lPerson"],(short)dtChildren.Rows[i]["iGeschlecht"]);
				if(dtPartner.Rows.Count>0)
				{
					for(int j=0;j<dtPartner.Rows.Count;j++)
					{
						dtRet.ImportRow(dtPartner.Rows[j]);
						dtRet.Rows[dtRet.Rows.Count-1]["Type"]=1;
					}
				}
				dtRet.ImportRow(dtChildren.Rows[i]);
			}

			return dtRet;
		}	

		/// <summary>
		/// Depth-first walk upwards: adds the person at Level, then recurses into the father before
		/// the mother with Level+1, so a paternal line gets lower Sequence numbers than the
		/// maternal one. At level 0 it also brings the partners and rebuilds dt_Family. It returns
		/// the start person's gender only at level 0 with a known parent, otherwise 0.
		/// </summary>
		private int GetPredecessors(int intId,int Level)
		{
			// Ausgangsperson aus DB holen und hinzufügen, ggf. Ehepartner hinzufügen
			int Gender=0;			


			DataTable dt=GetPerson(intId,Level);
			// An unknown id ends this branch; at level 0 dt_Family then stays the empty table from
			// Page_Load.
			if(dt.Rows.Count==0)return 0;

			if(Level==0)
			{
				Sequence=0;
				Gender=(short)dt.Rows[0]["iGeschlecht"];
				intGender0=Gender;
				// The copy gives dt_Family the GetPerson schema plus the person and partners, and
				// all of these rows are set to Level 0, Sequence 0.
				dt_Family=dt.Copy();
				for(int i=0;i<dt_Family.Rows.Count;i++)
				{
					dt_Family.Rows[i]["Level"]=Level;
					dt_Family.Rows[i]["Sequence"]=Sequence;
				}
				// Ancestors start at Sequence 1. Example: father 1, father's father 2, father's
				// mother 3, mother 4, if the grandparents have no recorded parents.
				Sequence++;
			}
			else
			{
				for(int i=0;i<dt.Rows.Count;i++)
				{
					dt_Family.ImportRow(dt.Rows[i]);
					dt_Family.Rows[dt_Family.Rows.Count-1]["Level"]=Level;
					dt_Family.Rows[dt_Family.Rows.Count-1]["Sequence"]=Sequence;
				}
				if(Level>maxLevel)
					maxLevel=Level;
				if(Sequence>maxSequence)
					maxSequence=Sequence;
				Sequence++;
			
			}
			// Parent id 0 means no parent recorded; both 0 stops the recursion.
			int intMutter=(int)dt.Rows[0]["lMutter"];
			int intVater=(int)dt.Rows[0]["lVater"];

			if(intVater==0 && intMutter==0)
				return 0;
			else
			{
				if(intVater!=0)
					GetPredecessors(intVater,Level+1);
				if(intMutter!=0)
					GetPredecessors(intMutter,Level+1);
				return Gender;
			}
		}
		
		/// <summary>
		/// Depth-first walk downwards from Id, importing children and their partners into dt_Family
		/// with negative Level and decreasing Sequence. Only Type 0 rows recurse, so partners' own
		/// children are not followed from the partner. It needs dt_Family already built by
		/// GetPredecessors.
		/// </summary>
		private void GetSuccessors(int Id,int Gender,int Level)
		{
			// Ausgangsperson behandeln welche in DB holen und ggf. Ehepartner angeben,
			// für alle Personen welche auf der nächst tieferen Ebene angegebenen sind,
			if(Level==0)
			{
				// On the entry call the counter restarts at -1 and the first children go to Level
				// -1. Example: the root's child A has partner P, and A has child B. P gets -2, A
				// gets -3, and B gets -4 at Level -2; sorted ascending that is B, A, P.
				Sequence=-1;
				Level=-1;
			}
			DataTable dtChildren=GetChildren(Id,Gender);


			// A childless person adds nothing and leaves minLevel unchanged.
			if(dtChildren.Rows.Count==0)
				return;

			if(Level<minLevel)
				minLevel=Level;

			for(int i=0;i<dtChildren.Rows.Count;i++)
			{
				dt_Family.ImportRow(dtChildren.Rows[i]);
				// Kinder sind im level niedriger
				dt_Family.Rows[dt_Family.Rows.Count-1]["Level"]=Level;
				Sequence--;
				if(Sequence<minSequence)
					minSequence=Sequence;
				dt_Family.Rows[dt_Family.Rows.Count-1]["Sequence"]=Sequence;
				// Descendants recursive behandeln GetSuccessors
				if((int)dtChildren.Rows[i]["Type"]==0)
					GetSuccessors((int)dtChildren.Rows[i]["lPerson"],(short)dtChildren.Rows[i]["iGeschlecht"],Level-1);
			}



		}

		/// <summary>
		/// The connection, the title panel and dt_Family are set up before the two walks. Rendering
		/// follows both walks, so minLevel and maxLevel are final when the tables are sized.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			FamilieSettings familieSettings = new FamilieSettings(this);

			// Verweis auf Datenbank einstellen
			oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
			oleDbConnection1.ConnectionString=familieSettings.ConfigurationString;

			int intId=familieSettings.intId;
			boolHideNames=familieSettings.boolHideNames;
			
			Layout familieLayout = new Layout();
			familieLayout.MakeTitle(intId,ref Panel_Layout,1,boolHideNames,"Baumansicht");
			
			dt_Family = new DataTable("Family");

			// Rekursive Vorfahren Suche, beginnend mit der Ausgangsperson
			GetPredecessors(intId,0);

			// Suche Nachkommen aller Familien
			GetSuccessors(intId,intGender0,0);
				
			// Bereinige Namen wenn erforderlich
			if(boolHideNames==true)
			{
				new Hide(ref dt_Family);
			}

			// Ausgabe vorbereiten : Table mit drei Spalten mit folgenden Tables,
			// "Table_Successors"
			// "Table_Person"
			// "Table_Predecessors"
			
			Table tableFamily = new Table();
			// Table Properties
			tableFamily.CellPadding=0;
			tableFamily.CellSpacing=0;
			tableFamily.BorderWidth=Unit.Pixel(0);
			tableFamily.GridLines=GridLines.None;
			




			// Table
			tableFamily.ID="Table_Family";

			// TableRow
			TableRow tableRow = new TableRow();
			
			// TableCell
			TableCell tableCell = new TableCell();	
			// TableCell Properties
			tableCell.VerticalAlign=VerticalAlign.Top;
			tableCell.HorizontalAlign=HorizontalAlign.Left;

			// Table
			Table tableSuccessors = new Table();
			
			// Table Properties
			tableSuccessors.ID="Table_Successors";
			
			// The outer table has one row of three cells, left to right: descendants, start
			// person, ancestors.
			tableCell.Controls.Add(tableSuccessors);
			tableRow.Cells.Add(tableCell);

			// TableCell
			tableCell = new TableCell();	
			// TableCell Properties
			tableCell.VerticalAlign=VerticalAlign.Top;
			tableCell.HorizontalAlign=HorizontalAlign.Left;


			// Table
			Table tablePerson = new Table();
			
			// Table Properties
			tablePerson.ID="Table_Person";
			
			tableCell.Controls.Add(tablePerson);
			tableRow.Cells.Add(tableCell);
			
			// TableCell
			tableCell = new TableCell();	
			// TableCell Properties
			tableCell.VerticalAlign=VerticalAlign.Top;
			tableCell.HorizontalAlign=HorizontalAlign.Left;

			// Table
			Table tablePredecessors = new Table();
			
			// Table Properties
			tablePredecessors.ID="Table_Predecessors";
			
			tableCell.Controls.Add(tablePredecessors);
			tableRow.Cells.Add(tableCell);

			tableFamily.Rows.Add(tableRow);

			Panel_Layout.Controls.Add(tableFamily);


			// One view is reused with three RowFilters; the sign of Sequence separates
			// descendants, the start person with partners, and ancestors.
			DataView dv = new DataView(dt_Family);
			
			// Sortieren
			dv.Sort="Sequence";
			
			// Tabellen mit gewünschter Anzahl der Zellen für die einzelnen Ebenen machen.
			MakeTable(tableSuccessors,1,(-minLevel));
			// Each side table gets one row with one cell per generation, but only its first cell
			// receives content; MakeFamilyTable builds its own columns. With no descendants
			// minLevel is 0, so the successor row has no cells and the guarded block below adds
			// nothing.
			MakeTable(tablePredecessors,1,maxLevel);
			MakeTable(tablePerson,1,1);
			
			// Ausgangsperson
			dv.RowFilter="Sequence=0";
			tablePerson.Rows[0].Cells[0].Controls.Add(MakeFamilyTable(dv,1,0));

			// Vorfahren
			dv.RowFilter="Sequence > 0";
			// IndexError -1 maps Level 1 (parents) to column 0. Example with maxLevel 3: parents
			// go to column 0, grandparents to 1, great-grandparents to 2.
			if(dv.Count>0)
				tablePredecessors.Rows[0].Cells[0].Controls.Add(MakeFamilyTable(dv,maxLevel,-1));

			// Nachkommen
			dv.RowFilter="Sequence < 0";
			// For descendants IndexError is -minLevel. With minLevel -2, grandchildren (Level -2)
			// land in column 0 and children (Level -1) in column 1, next to the start person.
			if(dv.Count>0)
				tableSuccessors.Rows[0].Cells[0].Controls.Add(MakeFamilyTable(dv,-minLevel,-minLevel));	
		}

		/// <summary>
		/// Renders one side of the tree. Row 0 holds the relation labels and row 1 holds LevelCount
		/// columns, each marked by a 1x1 spacer image. Every Type 0 row of dv opens a new bordered
		/// box placed in column Level+IndexError, and the following Type 1 and 2 rows are appended
		/// to that box. dv must hold at least one row, because its first Sequence picks the header
		/// kind.
		/// </summary>
		protected Table MakeFamilyTable(DataView dv,int LevelCount, int IndexError)
		{
			Table tableFamily = new Table();
			tableFamily.BorderWidth=Unit.Pixel(0);
			tableFamily.GridLines=GridLines.Both;
			

			int intSequence=int.Parse(dv[0]["Sequence"].ToString());
			

			if(intSequence==0)
			{
				TableRow tableRow2 = new TableRow();
				tableRow2.Width = Unit.Parse("100%");

				TableCell tableCell2 =new TableCell();
				tableCell2.HorizontalAlign=HorizontalAlign.Center;
				tableCell2.VerticalAlign=VerticalAlign.Top;

				Label lbl = new Label();
				lbl.Text="Zentrale Person";
				lbl.Attributes.Add("Class","Relation");

				tableCell2.Controls.Add(lbl);
				tableRow2.Cells.Add(tableCell2);
				tableFamily.Rows.Add(tableRow2);
			}

			// Ancestor labels follow the column index: column 0 parents, 1 grandparents, up to 5;
			// further columns get an empty label.
			if(intSequence>0)
			{
				TableRow tableRow2 = new TableRow();
				tableRow2.Width = Unit.Parse("100%");
				for(int i=0; i<LevelCount;i++)
				{
					TableCell tableCell2 =new TableCell();
					tableCell2.HorizontalAlign=HorizontalAlign.Center;
					tableCell2.VerticalAlign=VerticalAlign.Top;


					Label lbl = new Label();
					lbl.Attributes.Add("Class","Relation");
					switch(i)
					{
						case 0:
							lbl.Text="Eltern ";
							break;
						case 1:
							lbl.Text="Großeltern";
							break;
						case 2:
							lbl.Text="Urgroßeltern";
							break;
						case 3:
							lbl.Text="Ururgroßeltern";
							break;
						case 4:
							lbl.Text="Urururgroßeltern";
							break;
						case 5:
							lbl.Text="Ururururgroßeltern";
							break;
					}
					tableCell2.Controls.Add(lbl);
					tableRow2.Cells.Add(tableCell2);
					tableFamily.Rows.Add(tableRow2);
				}
			}

			if(intSequence<0)
			{
				TableRow tableRow2 = new TableRow();
				tableRow2.Width = Unit.Parse("100%");
				for(int i=0; i<LevelCount;i++)
				{
					TableCell tableCell2 =new TableCell();
					tableCell2.HorizontalAlign=HorizontalAlign.Center;
					tableCell2.VerticalAlign=VerticalAlign.Top;

					Label lbl = new Label();
					lbl.Attributes.Add("Class","Relation");
					// Descendant labels count from the right: LevelCount-i is 1 for the rightmost
					// column (children) and grows towards the left, matching the column mapping in
					// Page_Load.
					switch(LevelCount-i)
					{
						case 1:
							lbl.Text="Kinder";
							break;
						case 2:
							lbl.Text="Enkel";
							break;
						case 3:
							lbl.Text="Urenkel";
							break;
						case 4:
							lbl.Text="Ururenkel";
							break;
						case 5:
							lbl.Text="Urururenkel";
							break;
						case 6:
							lbl.Text="Ururururenkel";
							break;
					}
					tableCell2.Controls.Add(lbl);
					tableRow2.Cells.Add(tableCell2);
					tableFamily.Rows.Add(tableRow2);
				}
			}

			// This row becomes Rows[1], the row the boxes below are placed into; the header row
			// before it is Rows[0].
			TableRow tableRow = new TableRow();
			tableRow.Width = Unit.Parse("100%");
			for(int i=0; i<LevelCount;i++)
			{
				TableCell tableCell =new TableCell();
				if(intSequence==0)
					tableCell.Attributes.Add("Class","ZentralePerson");
				tableCell.VerticalAlign=VerticalAlign.Top;
				HtmlImage imagePixel = new HtmlImage();
				imagePixel.Src="1x1.gif";
				imagePixel.Attributes.Add("Class","FamilyColumnPicture");
				tableCell.Controls.Add(imagePixel);
				tableRow.Cells.Add(tableCell);
			}
			tableFamily.Rows.Add(tableRow);

			Table tableFamilyPerson = new Table();
			tableFamilyPerson.Width = Unit.Parse("100%");
			if(dv.Count>0)
			{
				// The current box is held open in tableFamilyPerson. It is written out only when
				// the next Type 0 row arrives or the loop ends, each box followed by a line break.
				int Level=(int)dv[0]["Level"];

				int IndexCell=Level+IndexError;
				for(int i=0; i<dv.Count;i++)
				{
					switch((int)dv[i]["Type"])
					{
						case 0:
							if(i!=0)
							{
								// Flushes the previous box into the column of its own level before
								// IndexCell moves to the new row's level.
								tableFamily.Rows[1].Cells[IndexCell].Controls.Add(tableFamilyPerson);
								tableFamily.Rows[1].Cells[IndexCell].Controls.Add(new LiteralControl("<br>"));
								tableFamilyPerson = new Table();
								Level=(int)dv[i]["Level"];
								IndexCell=Level+IndexError;
							}
							tableFamilyPerson.BorderWidth=Unit.Pixel(1);
							tableFamilyPerson.BorderColor=Color.FromName("White");
							tableFamilyPerson.Width = Unit.Parse("100%");
							// Zentral is true for every Type 0 row, meaning the head of each box,
							// not only the start person.
							tableFamilyPerson.Rows.Add(MakePersonRow(dv[i],true));
							break;
						case 1:
							tableFamilyPerson.Rows.Add(MakePersonRow(dv[i],false));
							break;
						case 2:
							tableFamilyPerson.Rows.Add(MakePersonRow(dv[i],false));
							break;
						default:
							break;
					}
				}
				tableFamily.Rows[1].Cells[IndexCell].Controls.Add(tableFamilyPerson);
			}
			
			return tableFamily;
		}
		
		/// <summary>
		/// Wraps the Person control's table for one row in a single-cell row, passing the row's
		/// Type, the hide flag and the box-head flag.
		/// </summary>
		protected TableRow MakePersonRow(DataRowView dr,bool Zentral)
		{
			// TableRow
			TableRow tableRow = new TableRow();
			// TableRow Properties
			tableRow.Width = Unit.Parse("100%");


			TableCell tableCell = new TableCell();

			tableCell.Controls.Add(new Person(dr.Row,(int)dr["Type"],boolHideNames,1,Zentral).tablePerson);
			tableRow.Cells.Add(tableCell);

			return tableRow;
		}

		/// <summary>
		/// Adds Rows rows of Cols empty cells each; Cols 0 yields rows without cells.
		/// </summary>
		protected void MakeTable(Table table, int Rows, int Cols)
		{
			for(int i=0;i<Rows;i++)
			{
				// TableRow
				TableRow tableRow = new TableRow();


				for(int j=0;j<Cols;j++)
				{
					// TableCell
					TableCell tableCell = new TableCell();	


					tableRow.Cells.Add(tableCell);
				}
				
				table.Rows.Add(tableRow);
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
