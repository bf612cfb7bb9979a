using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace familie
{
	/// <summary>
	/// Kopf der Seiten: Titel und Links auf die Ansichten der Person.
	/// </summary>
	public class Layout
	{
		/// <summary>
		/// Adds the title, written as markup, and a link to each view of person intId to the panel.
		/// Each view has a number (Baum 1, Detail 2, Wohnorte 4, info 8); the one that equals n is
		/// the calling page and is shown as plain text.
		/// </summary>
		public void MakeTitle(int intId, ref Panel Panel_Layout, int n, bool boolHideNames, string strTitel)
		{
			Label lblTitel = new Label();
			lblTitel.Text = strTitel;
			lblTitel.Attributes.Add("Class","Titel");
			Panel_Layout.Controls.Add(lblTitel);

			string[,] xAnsichten = new string[4,2] { {"Baumansicht", "baum.aspx"},
				{"Detailansicht", "detail.aspx"}, {"Wohnorte", "wohnorte.aspx"}, {"Familiennamen", "info.aspx"}
			};
			for (int i=0; i<4; i++)
			{
				Panel_Layout.Controls.Add(new LiteralControl(" | "));
				if ((1<<i)==n)
				{
					Panel_Layout.Controls.Add(new LiteralControl(xAnsichten[i,0]));
				}
				else
				{
					HyperLink HyperLink_Ansicht = new HyperLink();
					HyperLink_Ansicht.NavigateUrl="/Familie/"+xAnsichten[i,1]+"?id="+intId+"&hide="+(boolHideNames?"1":"0");
					HyperLink_Ansicht.Target = "Familie";
					HyperLink_Ansicht.Text = xAnsichten[i,0];
					Panel_Layout.Controls.Add(HyperLink_Ansicht);
				}
			}
			Panel_Layout.Controls.Add(new LiteralControl("<br>"));
		}
	}
}
