/*
 * Renders the events of a person as an outer table holding a caption row and an inner table with a
 * Von/Bis/Ereignis header row and one row per data row, in the order the table was filled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace familie
{
	/// <summary>
	/// Displays all events related to the selected person
	/// </summary>
	public class Ereignisse
	{
		public Table tableEreignisse;
		/// <summary>
		/// Text becomes the caption; dt must contain dtmVon, dtmBis, sEreignis and memText, as
		/// Ereignis reads them for each row.
		/// </summary>
		public Ereignisse(string Text,DataTable dt)
		{
			tableEreignisse=new Table();
			tableEreignisse.Width=Unit.Parse("100%");
			tableEreignisse.Height=Unit.Parse("100%");
			tableEreignisse.BorderWidth=1;
			tableEreignisse.BorderColor = System.Drawing.Color.FromName("White");

			TableRow tr=new TableRow();
			TableCell tc=new TableCell();
			Label Label1=new Label();
			Label1.Text=Text;
			Label1.Attributes.Add("Class","Relation");
			tc.Controls.Add(Label1);
			tr.Cells.Add(tc);
			tableEreignisse.Rows.Add(tr);


			// The inner table carries the column headers; the zero-width date cells shrink to
			// their content while the event text takes the rest.
			Table t2=new Table();
			t2.Width=Unit.Parse("100%");
			t2.BorderWidth=0;
			TableRow tr2=new TableRow();
			TableCell tc2=new TableCell();
			tc2.Width=0;
			tc2.Attributes.Add("class","Relation");
			Label cntlabel=new Label();
			cntlabel.Text="Von";
			tc2.Controls.Add(cntlabel);
			tr2.Cells.Add(tc2);
			tc2=new TableCell();
			tc2.Width=0;
			tc2.Attributes.Add("class","Relation");
			cntlabel=new Label();
			cntlabel.Text="Bis";
			tc2.Controls.Add(cntlabel);
			tr2.Cells.Add(tc2);
			tc2=new TableCell();
			tc2.Attributes.Add("class","Relation");
			cntlabel=new Label();
			cntlabel.Text="Ereignis";
			tc2.Controls.Add(cntlabel);
			tr2.Cells.Add(tc2);
			t2.Rows.Add(tr2);

			for (int i=0;i<dt.Rows.Count; i++)
			{
				t2.Rows.Add(Ereignis(dt.Rows[i]));
			}

			tr=new TableRow();
			tc=new TableCell();
			tc.Controls.Add(t2);
			tr.Cells.Add(tc);
			tableEreignisse.Rows.Add(tr);
		}

		/// <summary>
		/// Builds one display row: two date cells and one text cell holding the event title, a line
		/// break and the memo text.
		/// </summary>
		public TableRow Ereignis(DataRow dr)
		{
			TableRow tr;
			TableCell tc;

			tr=new TableRow();
			tr.Width=Unit.Parse("100%");
			tc=new TableCell();
			tc.Width=0;
			tc.VerticalAlign = VerticalAlign.Top;
			LiteralControl lCtrl;
			lCtrl = new LiteralControl();
			lCtrl.Text=GetDate(dr["dtmVon"]);
			tc.Controls.Add(lCtrl);
			tr.Cells.Add(tc);
			tc=new TableCell();
			tc.Width=0;
			tc.VerticalAlign = VerticalAlign.Top;
			lCtrl = new LiteralControl();
			lCtrl.Text=GetDate(dr["dtmBis"]);
			tc.Controls.Add(lCtrl);
			tr.Cells.Add(tc);
			tc=new TableCell();
			tc.Width=Unit.Parse("100%");
			tc.VerticalAlign = VerticalAlign.Top;
			lCtrl = new LiteralControl();
			// Both fields are HTML-encoded so stored text cannot inject markup, while the <br>
			// between them stays literal.
			lCtrl.Text=HttpUtility.HtmlEncode(dr["sEreignis"].ToString())+"<br>"+HttpUtility.HtmlEncode(dr["memText"].ToString());
			tc.Controls.Add(lCtrl);
			tr.Cells.Add(tc);
			return (tr);
		}
		/// <summary>
		/// Turns a stored value into a short date string in the current culture, or an empty string
		/// when the value cannot be parsed.
		/// </summary>
		private string GetDate(object d)
		{
			string strDate="";
			if (d==null) strDate="";
			try
			{
				// A DBNull or other text that is not a date makes Parse throw, which the catch
				// turns into an empty cell.
				strDate =DateTime.Parse(d.ToString()).ToString("d");
			}
			catch 
			{
				strDate="";
			}
			return strDate;
		} 
	}
}
