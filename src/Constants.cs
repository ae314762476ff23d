/*
 * Holds app-wide settings: the dossier file name, result and request codes for choosing a doctor,
 * a crisis-service name and number, and the default map zoom and centre.
 */
using System;

namespace MedDossier
{
	public class Constants
	{
		public const string XML_DOSSIER = "dossier.xml";
		/// <summary>
		/// Unlike the others this is an instance field, so it is read through a Constants object
		/// and resolved when that object is created.
		/// </summary>
		public string PERSONAL_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

		public const int RESULT_OK = 0;

		public const int SELECT_HUISARTS = 0;
		public const int SELECT_BEHANDELAAR = 1;

		public const string GGZ_NAAM = "Crisisdienst Voorbeeld";
		public const string GGZ_NUMMER = "000-0000000";

		public const int ZOOM_DEFAULT = 13;
		public const double LAT_DEFAULT = 52.2260351;
		public const double LON_DEFAULT = 5.310500300000058;
	}
}
