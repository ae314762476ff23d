/*
 * Defines the medical dossier as a tree of classes that XmlSerializer writes to and reads from
 * XML. Dossier is the root with a medical, a personal and a crisis section, and each section holds
 * strings, nested objects and lists of small records. Each property carries the XML element name
 * it is stored under: renaming a property leaves the file format unchanged, but changing an
 * element name changes it. Each class has an empty public constructor, as XmlSerializer requires,
 * and none sets its members, so lists and sections stay null until assigned or read.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MedDossier
{
	/// <summary>
	/// Behandelaar and Huisarts are plain strings, not references to Specialist records.
	/// </summary>
	[Serializable]
	public class Crisis
	{
		public Crisis()
		{
		}

		[XmlElement("Howtohandle")]
		public string HoeTeHandelen { get; set; }
		
		[XmlElement("ContactName")]
		public string ContactNaam { get; set; }

		[XmlElement("ContactNumber")]
		public string ContactNummer { get; set; }

		[XmlElement("CrisisserviceName")]
		public string CrisisdienstNaam { get; set; }

		[XmlElement("CrisisserviceNumber")]
		public string CrisisdienstNummer { get; set; }

		[XmlElement("Behandelaar")]
		public string Behandelaar { get; set; }

		[XmlElement("Huisarts")]
		public string Huisarts { get; set; }
	}

	/// <summary>
	/// Root of the file; a section whose element is absent from the XML stays null after reading.
	/// </summary>
	[Serializable]
	public class Dossier
	{
		public Dossier()
		{
		}

		#region Medisch

		[XmlElement("MedicalInformation")]
		public Medisch Medisch { get; set; }

		#endregion

		#region Persoonlijk

		[XmlElement("PersonalInformation")]
		public Persoonlijk Persoonlijk { get; set; }

		#endregion

		#region Crisis

		[XmlElement("CrisisInformation")]
		public Crisis Crisis { get; set; }

		#endregion
	}

	/// <summary>
	/// Blood pressure, length and weight are all strings, so no unit or numeric range is enforced.
	/// </summary>
	[Serializable]
	public class Medisch
	{
		public Medisch()
		{
		}

		#region Donor

		[XmlElement("Donor")]
		public string Donor { get; set; }

		#endregion

		#region BloodPreassure

		[XmlElement("BloodPreassureHigh")]
		public string BloeddrukHoog { get; set; }

		[XmlElement("BloodPreassureLow")]
		public string BloeddrukLaag { get; set; }

		#endregion

		#region BloodGroup

		[XmlElement("BloodGroup")]
		public string Bloedgroep { get; set; }

		#endregion

		#region Size

		/// <summary>
		/// Element names are matched character for character when reading, so existing files only
		/// load while these names stay exactly as written.
		/// </summary>
		[XmlElement("Lenght")]
		public string Lengte { get; set; }

		#endregion

		#region Weight

		[XmlElement("Weight")]
		public string Gewicht { get; set; }

		#endregion

		#region Minidossier

		/// <summary>
		/// The wrapper and each entry are both named MiniDossier, which gives nested MiniDossier
		/// elements.
		/// </summary>
		[XmlArray("MiniDossier")]
		[XmlArrayItem("MiniDossier", typeof(MiniDossier))]
		public List<MiniDossier> MiniDossier { get; set; }

		#endregion

		#region Summaries

		/// <summary>
		/// Each list is written as a wrapper element named by XmlArray holding one child per entry
		/// named by XmlArrayItem; two medicines become a Medicines element with two Medicine
		/// children.
		/// </summary>
		[XmlArray("Medicines")]
		[XmlArrayItem("Medicine", typeof(Medicijn))]
		public List<Medicijn> Medicijnen { get; set; }

		[XmlArray("MedicalHistory")]
		[XmlArrayItem("HistoryItem", typeof(Historie))]
		public List<Historie> MedischeHistorie { get; set; }

		[XmlArray("Specialists")]
		[XmlArrayItem("Specialist", typeof(Specialist))]
		public List<Specialist> Specialisten { get; set; }

		[XmlArray("Vaccinations")]
		[XmlArrayItem("Vaccination", typeof(Vaccinatie))]
		public List<Vaccinatie> Vaccinaties { get; set; }

		[XmlArray("Herdity")]
		[XmlArrayItem("Heredity", typeof(Erfelijk))]
		public List<Erfelijk> Erfelijkheid { get; set; }

		[XmlArray("Allergies")]
		[XmlArrayItem("Allergy", typeof(Allergie))]
		public List<Allergie> Allergieen { get; set; }

		[XmlArray("Devices")]
		[XmlArrayItem("Device", typeof(Hulpmiddel))]
		public List<Hulpmiddel> Hulpmiddelen { get; set; }

		#endregion
	}

	/// <summary>
	/// Personal data of the dossier owner; address, passport and insurance are nested objects, and
	/// the emergency contacts are a list.
	/// </summary>
	[Serializable]
	public class Persoonlijk
	{
		public Persoonlijk()
		{
		}

		#region PersonalInformation

		[XmlElement("BSN")]
		public string BurgerServiceNummer { get; set; }

		[XmlElement("Name")]
		public string Naam { get; set; }

		[XmlElement("Gender")]
		public string Geslacht { get; set; }

		/// <summary>
		/// Dates are free text here; nothing checks their format.
		/// </summary>
		[XmlElement("DateOfBirth")]
		public string GeboorteDatum { get; set; }

		#endregion

		#region Contact

		[XmlElement("PhoneNumber")]
		public string Telefoonnummer { get; set; }

		#endregion

		#region Address

		[XmlElement("Address")]
		public AdresInformatie Adres { get; set; }

		#endregion

		#region Passport

		[XmlElement("Passport")]
		public Paspoort Paspoort { get; set; }

		#endregion

		#region Ensurance

		[XmlElement("Ensurance")]
		public Verzekering Verzekering { get; set; }

		#endregion

		#region ICE

		[XmlArray("ICENumbers")]
		[XmlArrayItem("ICE", typeof(NoodNummer))]
		public List<NoodNummer> NoodNummers { get; set; }

		#endregion
	}

	/// <summary>
	/// Allergie and Hulpmiddel have the same shape: a name stored as Value and a kind stored as
	/// Type.
	/// </summary>
	[Serializable]
	public class Allergie
	{
		public Allergie()
		{
		}
		
		#region Naam

		[XmlElement("Value")]
		public string Naam { get; set; }
		
		#endregion

		#region Soort

		[XmlElement("Type")]
		public string Soort { get; set; }

		#endregion
	}

	[Serializable]
	public class Erfelijk
	{
		public Erfelijk()
		{
		}

		#region Naam

		[XmlElement("Name")]
		public string Naam { get; set; }

		#endregion
	}

	[Serializable]
	public class Historie
	{
		public Historie()
		{
		}
		
		#region Omschrijving

		[XmlElement("Description")]
		public string Omschrijving { get; set; }
		
		#endregion
		
		#region Datum
		
		/// <summary>
		/// Stored under TimeStamp like the other dated records, as unparsed text.
		/// </summary>
		[XmlElement("TimeStamp")]
		public string Datum { get; set; }
		
		#endregion
	}

	[Serializable]
	public class Hulpmiddel
	{
		public Hulpmiddel()
		{
		}
		
		#region Naam

		[XmlElement("Value")]
		public string Naam { get; set; }
		
		#endregion

		#region Soort

		[XmlElement("Type")]
		public string Soort { get; set; }

		#endregion
	}

	[Serializable]
	public class Medicijn
	{
		public Medicijn()
		{
		}
		
		#region Naam

		[XmlElement("Name")]
		public string Naam { get; set; }
		
		#endregion

		#region Soort

		[XmlElement("Type")]
		public string Soort { get; set; }

		#endregion
		
		#region Datum

		[XmlElement("TimeStamp")]
		public string Datum { get; set; }

		#endregion
	}

	[Serializable]
	public class MiniDossier
	{
		public MiniDossier()
		{
		}

		#region Fotos

		/// <summary>
		/// Only the wrapper is named, so XmlSerializer writes each entry under its default element
		/// name for a string, string.
		/// </summary>
		[XmlArray("Photos")]
		public List<string> Fotos { get; set; }

		#endregion

		#region Titel

		[XmlElement("Title")]
		public string Titel { get; set; }

		#endregion

		#region Omschrijving

		[XmlElement("Description")]
		public string Omschrijving { get; set; }

		#endregion

		#region Datum

		/// <summary>
		/// MedischDossierListAdapter sorts on this value with DateTime.Parse, so it must parse
		/// under the device culture or building that list throws.
		/// </summary>
		[XmlElement("TimeStamp")]
		public string Datum { get; set; }

		#endregion
	}

	[Serializable]
	public class Vaccinatie
	{
		public Vaccinatie()
		{
		}

		#region Naam

		[XmlElement("Name")]
		public string Naam { get; set; }

		#endregion

		#region Datum

		[XmlElement("TimeStamp")]
		public string Datum { get; set; }

		#endregion
	}
	
	/// <summary>
	/// One extra insurance policy, identified only by its name; VerzekeringListAdapter lists these
	/// sorted on Naam.
	/// </summary>
	[Serializable]
	public class AanvullendeVerzekering
	{
		public AanvullendeVerzekering()
		{
		}

		#region Naam

		[XmlElement("Name")]
		public string Naam { get; set; }

		#endregion
	}

	[Serializable]
	public class AdresInformatie
	{
		public AdresInformatie()
		{
		}

		#region Adres

		[XmlElement("AddressLineOne")]
		public string Adres { get; set; }

		#endregion

		#region Woonplaats

		[XmlElement("City")]
		public string Woonplaats { get; set; }

		#endregion

		#region Postcode

		[XmlElement("PostalCode")]
		public string Postcode { get; set; }

		#endregion
	}

	/// <summary>
	/// One emergency contact; Relatie is stored under the element name Type.
	/// </summary>
	[Serializable]
	public class NoodNummer
	{
		public NoodNummer()
		{
		}

		#region Naam

		[XmlElement("Name")]
		public string Naam { get; set; }

		#endregion

		#region Relatie

		[XmlElement("Type")]
		public string Relatie { get; set; }

		#endregion

		#region Telefoonnummer

		[XmlElement("PhoneNumber")]
		public string Telefoonnummer { get; set; }

		#endregion

		#region Woonplaats

		[XmlElement("City")]
		public string Woonplaats { get; set; }

		#endregion
	}

	/// <summary>
	/// Holds two image locations as strings; the images themselves are not part of the XML.
	/// </summary>
	[Serializable]
	public class Paspoort
	{
		public Paspoort()
		{
		}

		#region Foto1

		[XmlElement("ImageLocationOne")]
		public string Foto1 { get; set; }

		#endregion

		#region Foto2

		[XmlElement("ImageLocationTwo")]
		public string Foto2 { get; set; }
		#endregion
	}

	[Serializable]
	public class PersonalPicture
	{
		public PersonalPicture()
		{
		}

		/// <summary>
		/// Has no XmlElement attribute, so it is written under its own name, ImageLocation.
		/// </summary>
		public string ImageLocation { get; set; }
	}

	/// <summary>
	/// A treating doctor; ArtsenListAdapter and ArtsenSelectListAdapter sort and show by Naam only.
	/// </summary>
	[Serializable]
	public class Specialist
	{
		public Specialist()
		{
		}

		#region Naam

		[XmlElement("Name")]
		public string Naam { get; set; }

		#endregion

		#region Specialisme

		[XmlElement("Type")]
		public string Specialisme { get; set; }

		#endregion

		#region Woonplaats

		[XmlElement("City")]
		public string Woonplaats { get; set; }

		#endregion

		#region Telefoonnummer

		[XmlElement("PhoneNumber")]
		public string Telefoonnummer { get; set; }

		#endregion
	}

	[Serializable]
	public class Verzekering
	{
		public Verzekering()
		{
		}
		
		#region Verzekeraar

		[XmlElement("EnsuranceProvider")]
		public string Verzekeraar { get; set; }
		
		#endregion

		#region Klantnummer

		[XmlElement("EnsuranceProviderIdentifier")]
		public string Klantnummer { get; set; }

		#endregion

		#region Telefoonnummer

		/// <summary>
		/// The insurer's phone number is stored under EnsuranceNumber, not PhoneNumber as in
		/// Persoonlijk.
		/// </summary>
		[XmlElement("EnsuranceNumber")]
		public string Telefoonnummer { get; set; }

		#endregion

		#region AanvullendeVerzekeringen

		/// <summary>
		/// Written as an AdditionalEnsurances wrapper with one AdditionalEnsurance element per
		/// entry.
		/// </summary>
		[XmlArray("AdditionalEnsurances")]
		[XmlArrayItem("AdditionalEnsurance", typeof(AanvullendeVerzekering))]
		public List<AanvullendeVerzekering> AanvullendeVerzekeringen { get; set; }

		#endregion
	}
}
