/*
 * Keeps the user's dossier and the currently selected entries in static properties that every
 * screen shares, and stores the dossier as dossier.xml in the app's personal folder. Loading
 * either reads that file or, when it is absent, builds an empty dossier with its sub-objects and
 * lists created, writes it at once and keeps it in the session. Saving does nothing until a
 * dossier has been loaded or created, and it then replaces the whole file.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Android.App;
using System.Collections.Generic;

namespace MedDossier
{
    // Session holds the current dossier and the currently selected items.
    public class Session
    {
        
        /// <summary>
        /// Set by inladenDossier; opslaanDossier skips saving while it is null.
        /// </summary>
        public static Dossier SessionDossier { get; set; } //Session variable to accessthe curren user's Dossier
        public static bool PinChecked { get; set; } //Has the user entered the correct pincode for opening the Dossier
        /// <summary>
        /// Like the dossier, these selections are static, so they outlive any single activity and
        /// keep whatever was last assigned until it is replaced.
        /// </summary>
        public static NoodNummer SessionICE { get; set; }
        public static MiniDossier SessionMiniDossier { get; set; } // Minidossier voor geselecteerd Contact
        public static Specialist SessionArts { get; set; }
        public static AanvullendeVerzekering SessionVerzekering { get; set; }

        // Store Dossier to XML file
        public static void opslaanDossier()
        {
            if (SessionDossier != null)
            {
                XmlSerializer sz = new XmlSerializer(typeof(Dossier));

                // StreamWriter creates the file or truncates an existing one, so each save
                // rewrites the full dossier rather than appending to it.
                TextWriter writer = new StreamWriter(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "dossier.xml"));
                sz.Serialize(writer, Session.SessionDossier);
                // Closing flushes the buffered text to disk; without it the file could be left
                // incomplete.
                writer.Close();
            }
        }

        // Retrieve Dossier from XML file
        public static void inladenDossier()
        {
            // Same path as in opslaanDossier; both must agree for a saved dossier to be found
            // again.
            string xmlFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "dossier.xml");
            XmlSerializer sz = new XmlSerializer(typeof(Dossier));

            if (File.Exists(xmlFile)) // file exists, load it into dossier
            {
                FileStream fs = new FileStream(xmlFile, FileMode.Open, FileAccess.Read, FileShare.Read); //read access, file shared for reading
                Session.SessionDossier = (Dossier)sz.Deserialize(fs);
                // A file without a Crisis element deserializes with Crisis left null, so one is
                // created to let later code use it without null checks.
                if (Session.SessionDossier.Crisis == null)
                {
                    Session.SessionDossier.Crisis = new Crisis();
                }
                fs.Close();
            }
            else // create new dossier
            { 
                // Every nested object and list is created up front, so screens can add items
                // without checking for null first.
                Dossier newDossier = new Dossier();
                newDossier.Medisch = new Medisch();
                newDossier.Medisch.Allergieen = new List<Allergie>();
                newDossier.Medisch.Hulpmiddelen = new List<Hulpmiddel>();
                newDossier.Medisch.Erfelijkheid = new List<Erfelijk>();
                newDossier.Medisch.MedischeHistorie = new List<Historie>();
                newDossier.Medisch.Medicijnen = new List<Medicijn>();
                newDossier.Medisch.MiniDossier = new List<MiniDossier>();
                newDossier.Medisch.Specialisten = new List<Specialist>();
                newDossier.Medisch.Vaccinaties = new List<Vaccinatie>();
                
                newDossier.Persoonlijk = new Persoonlijk();
                newDossier.Persoonlijk.Verzekering = new Verzekering();
                newDossier.Persoonlijk.Verzekering.AanvullendeVerzekeringen = new List<AanvullendeVerzekering>();
                newDossier.Persoonlijk.Paspoort = new Paspoort();
                newDossier.Persoonlijk.Adres = new AdresInformatie();
                newDossier.Persoonlijk.NoodNummers = new List<NoodNummer>();


                newDossier.Crisis = new Crisis();

                // Writing the new dossier right away means the next start takes the load branch
                // instead of creating it again.
                TextWriter writer = new StreamWriter(xmlFile);
                sz.Serialize(writer, newDossier);
                writer.Close();
                Session.SessionDossier = newDossier;
            }
        }
    }
}
