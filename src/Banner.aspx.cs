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
	/// Summary description for Banner.
	/// </summary>
	public class Banner : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel_Layout;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// FamilieSettings ends the response itself when no database file is found or the
			// referrer check fails, so the title is only built for accepted requests.
			FamilieSettings familieSettings = new FamilieSettings(this);

			int intId=familieSettings.intId;
			bool boolHideNames=familieSettings.boolHideNames;


			Layout familieLayout = new Layout();
			// Menu index 6 goes to MakeTitle, and the title gets a small note whenever names are
			// hidden, so readers know the names shown are altered.
			familieLayout.MakeTitle(intId,ref Panel_Layout,6,boolHideNames,"Stammbaum"+((boolHideNames==true)?" <font size=-2 color=yellow>(Namen verändert)</font>":""));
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
