using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;

namespace familie
{
	/// <summary>
	/// Linker Rahmen: alle Personen, jede mit Link auf ihre Detailansicht.
	/// </summary>
	public class Inhalt : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel_Layout;
		private System.Data.OleDb.OleDbConnection oleDbConnection1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			FamilieSettings familieSettings = new FamilieSettings(this);
			oleDbConnection1 = new OleDbConnection();
			oleDbConnection1.ConnectionString = familieSettings.ConfigurationString;
			bool boolHideNames = familieSettings.boolHideNames;

			OleDbCommand oleDbSelectCommand1 = new OleDbCommand();
			oleDbSelectCommand1.CommandText="SELECT * FROM tblPerson";
			oleDbSelectCommand1.Connection = oleDbConnection1;
			oleDbSelectCommand1.CommandType = System.Data.CommandType.Text;

			OleDbDataAdapter oleDbDataAdapter_Personen = new OleDbDataAdapter();
			oleDbDataAdapter_Personen.SelectCommand = oleDbSelectCommand1;

			DataTable dt = new DataTable( "Personen" );
			oleDbDataAdapter_Personen.Fill(dt);
			if (boolHideNames) new Hide(ref dt);

			// Sorted after Hide, so the list is in the order of the names it shows.
			DataView dv = new DataView(dt);
			dv.Sort = "sNachname, sVorname";
			for (int i=0; i<dv.Count; i++)
			{
				this.Panel_Layout.Controls.Add(new Person(dv[i].Row,0,boolHideNames,0,false).tablePerson);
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
	}
}
