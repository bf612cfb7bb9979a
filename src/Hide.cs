/*
 * Replaces listed surname values in the sNachname and sGebNachname columns of every row with the
 * paired entries of a fixed lookup table, changing the DataTable in place from the constructor.
 */
using System;
using System.Data;

namespace familie
{
	/// <summary>
	/// Summary description for Hide.
	/// </summary>
	public class Hide
	{
		/// <summary>
		/// Pairs of search text and replacement, ending with one entry whose key is empty, which
		/// stops the search in Convert.
		/// </summary>
		protected string[,] HideTable;
		public Hide(ref DataTable dt)
		{
			string[,] xTabelle = new string[56,2] { {"Nachname01", "Hyperion"},
				{"Nachname02", "Kronos"}, {"Nachname03", "Atlas"}, {"Nachname04", "Theia"},
				{"Nachname05", "Aphrodite"}, {"Nachname06", "Apollon"}, {"Nachname07", "Ares"},
				{"Nachname08", "Artemis"}, {"Nachname09", "Athene"}, {"Nachname10", "Chaos"},
				{"Nachname11", "Demeter"}, {"Nachname12", "Dionysos"}, {"Nachname13", "Eris"},
				{"Nachname14", "Hades"}, {"Nachname15", "Helios"}, {"Nachname16", "Hephaistos"},
				{"Nachname17", "Hera"}, {"Nachname18", "Hermes"}, {"Nachname19", "Hestia"},
				{"Nachname20", "Poseidon"}, {"Nachname21", "Zeus"}, {"Nachname22", "Agamemnon"}, {"Nachname23", "Agenor"},
				{"Nachname24", "Aias"}, {"Nachname25", "Ariadne"}, {"Nachname26", "Europa"}, {"Nachname27", "Hektor"},
				{"Nachname28", "Ikaros"}, {"Nachname29", "Uranos"}, {"Nachname30", "Kassandra"},
				{"Nachname31", "Laokoon"}, {"Nachname32", "Leander"}, {"Nachname33", "Medeia"}, {"Nachname34", "Odysseus"},
				{"Nachname35", "Nestor"}, {"Nachname36", "Orpheus"}, {"Nachname37", "Paris"}, {"Nachname38", "Perseus"},
				{"Nachname39", "Priamos"}, {"Nachname40", "Sisyphos"}, {"Nachname41", "Tantalos"},
				{"Nachname42", "Theseus"}, {"Nachname43", "Pyrrha"}, {"Nachname44", "Prometheus"},
				{"Nachname45", "Orestes"}, {"Nachname46", "Argos"}, {"Nachname47", "Charybdis"},
				{"Nachname48", "Hydra"}, {"Nachname49", "Thalia"}, {"Nachname50", "Urania"}, {"Nachname51", "Pan"},
				{"Nachname52", "Nektar"}, {"Nachname53", "Pegasos"}, {"Nachname54", "Lethe"},
				{"Nachname55", "Zentaur"}, {"",""}
			};
			this.HideTable = xTabelle;
			// Each row is converted on its own; an exception in one row skips the rest of that row
			// but not later rows.
			for (int i=0;i<dt.Rows.Count; i++)
			{
				// A DBNull sNachname becomes an empty string, so sGebNachname is still replaced.
				// A DBNull in sGebNachname makes the cast throw, and the row keeps it.
				try
				{
					dt.Rows[i]["sNachname"]=Convert(dt.Rows[i]["sNachname"].ToString());
					dt.Rows[i]["sGebNachname"]=Convert((string)dt.Rows[i]["sGebNachname"]);
				}
				catch {
				}
			}
		}
		/// <summary>
		/// Returns the replacement for the first entry whose key equals Text exactly, or Text
		/// unchanged when none matches.
		/// </summary>
		public string Convert(string Text)
		{
			// The scan ends at the closing entry with the empty key, so the table needs no
			// separate length.
			for (int i=0;HideTable[i,0] != "";i++)
			{
				if (HideTable[i,0]==Text) 
				{
					Text=HideTable[i,1];
					break;
				}
			}
			return Text;
		}

	}
}
