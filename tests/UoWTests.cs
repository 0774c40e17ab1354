/*
 * End-to-end tests of UoW.Exportiere, each against its own fresh database: rows go in through
 * Testexport, the export runs, and the folder and file names, gzip contents and decoded partner
 * fields are checked. Together they fix the naming scheme, the codes for salutation and marital
 * status, the copy of customers into employer folders, and the errors raised before any output is
 * written.
 */
using KundenDBExport.BL;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace KundenDBExport.Tests
{
    public class UoWTests
    {
        #region Fields

        private const string KundeEinfügen = "INSERT INTO Kunde (kuID, agID, anrede, name, vorname, strasse, hausnr, plz, ort, telefon, email, nation, familienstand, beruf, gebdat) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)";

        private const string AngebotEinfügen = "INSERT INTO Angebot (anID, kuID, sparte, produkt, xmlang) VALUES (@p0, @p1, @p2, @p3, @p4)";

        #endregion Fields

        #region Methods

        private static string[] Dateien(string ordner)
        {
            // Names are sorted, so the asserts do not depend on the order in which the file system
            // lists entries.
            return Directory.GetFiles(ordner).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        private static string[] Ordner(string ordner)
        {
            return Directory.GetDirectories(ordner).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void Exportiere_SchreibtKundenAngeboteUndArbeitgeberkopie()
        {
            using (Testexport export = new Testexport())
            {
                // Employer 5 is referenced only by customer 1, so the Arbeitgeber folder must hold
                // that customer alone.
                export.Führe("INSERT INTO Arbeitgeber (agID, name, plz, ort) VALUES (@p0, @p1, @p2, @p3)", 5, "Muster GmbH", "10115", "Berlin");
                export.Führe(KundeEinfügen, 1, 5, "Herr", "Müller", "Hans", "Hauptstr.", "5", "10115", "Berlin", "030 123", "hans@example.org", "deutsch", "verheiratet", "Schreiner", new DateTime(1970, 3, 4));
                // Customer 2 has no employer and mostly null fields; it still gets a
                // Kundendatensatz, but no offer files and no employer copy.
                export.Führe(KundeEinfügen, 2, null, "Frau", "Schmidt", "Eva", null, null, "20095", null, null, null, null, null, null, null);
                // The Ä checks that offer XML survives the UTF-8 gzip round trip unchanged.
                export.Führe(AngebotEinfügen, 1, 1, "KFZ", "Haftpflicht", "<Angebot nr=\"1\">Ä</Angebot>");
                export.Führe(AngebotEinfügen, 2, 1, "Leben", "Risiko", "<Angebot nr=\"2\"/>");

                new UoW(export.Ausgabe, export.Datenbank, null).Exportiere();

                // Customer folders are Name_Vorname_PLZ_kuID: Müller, Hans, 10115 and 1 give
                // Müller_Hans_10115_1.
                Assert.Equal(new[] { "Müller_Hans_10115_1", "Schmidt_Eva_20095_2" }, Ordner(Path.Combine(export.Ausgabe, "Kunden")));
                string kundenOrdner = Path.Combine(export.Ausgabe, "Kunden", "Müller_Hans_10115_1");
                // Offer files are named Sparte_Produkt.gz and lie beside the customer record.
                string[] dateien = { "KFZ_Haftpflicht.gz", "Kundendatensatz.gz", "Leben_Risiko.gz" };
                Assert.Equal(dateien, Dateien(kundenOrdner));
                Assert.Equal(new[] { "Kundendatensatz.gz" }, Dateien(Path.Combine(export.Ausgabe, "Kunden", "Schmidt_Eva_20095_2")));

                XmlElement partner = export.LesePartner("Müller_Hans_10115_1");
                // Order follows the partner template: anrede Herr becomes 1, familienstand
                // verheiratet becomes 2, Partnertyp is privat, and gebdat is written as
                // yyyy-MM-dd.
                string[] erwartet = { "1", "Müller", "Hauptstr.", "5", "10115", "Berlin", "privat", "030 123", "hans@example.org", "Hans", "1970-03-04", "deutsch", "2", "Schreiner" };
                Assert.Equal(erwartet, partner.ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));
                // Offer files hold xmlang exactly as stored, without the Speicherdatei and BiPRO
                // wrapping of the customer record.
                Assert.Equal("<Angebot nr=\"1\">Ä</Angebot>", export.LeseGZip(kundenOrdner, "KFZ_Haftpflicht.gz"));
                Assert.Equal("<Angebot nr=\"2\"/>", export.LeseGZip(kundenOrdner, "Leben_Risiko.gz"));

                // Nur der Kunde mit Arbeitgeber wird kopiert, mit allen seinen Dateien.
                string arbeitgeberOrdner = Path.Combine(export.Ausgabe, "Arbeitgeber");
                // The employer folder is Name_PLZ_Ort of the Arbeitgeber row.
                Assert.Equal(new[] { "Muster GmbH_10115_Berlin" }, Ordner(arbeitgeberOrdner));
                string kopie = Path.Combine(arbeitgeberOrdner, "Muster GmbH_10115_Berlin", "Müller_Hans_10115_1");
                Assert.Equal(new[] { "Müller_Hans_10115_1" }, Ordner(Path.GetDirectoryName(kopie)));
                Assert.Equal(dateien, Dateien(kopie));
                // The copy must hold the same record text as the customer's own folder.
                Assert.Equal(export.LeseGZip(kundenOrdner, "Kundendatensatz.gz"), export.LeseGZip(kopie, "Kundendatensatz.gz"));
            }
        }

        [Fact]
        public void Exportiere_PrüftVorbedingungen()
        {
            using (Testexport export = new Testexport())
            {
                // A path of only whitespace counts as missing and throws an IOException with the
                // fixed message.
                IOException ohneAusgabepfad = Assert.Throws<IOException>(() => new UoW(" ", export.Datenbank, null).Exportiere());
                Assert.Equal(KonstanteZeichenketten.FehlerAusgabepfadFehlt, ohneAusgabepfad.Message);

                // An empty database path gives the connection-string error, while a path to an
                // absent file gives FileNotFoundException.
                IOException ohneDatenbank = Assert.Throws<IOException>(() => new UoW(export.Ausgabe, string.Empty, null).Exportiere());
                Assert.Equal(KonstanteZeichenketten.FehlerConnectionStringFehlt, ohneDatenbank.Message);

                FileNotFoundException dateiFehlt = Assert.Throws<FileNotFoundException>(() => new UoW(export.Ausgabe, export.Datenbank + ".fehlt", null).Exportiere());
                Assert.Equal(KonstanteZeichenketten.FehlerDatenbankdateiFehlt, dateiFehlt.Message);

                // None of the three failures creates the output folder, so the checks run before
                // anything is written.
                Assert.False(Directory.Exists(export.Ausgabe));
            }
        }

        [Fact]
        public void Exportiere_SetztAnredeUndPartnertyp()
        {
            using (Testexport export = new Testexport())
            {
                // Expected below: Frau 2, Firma 3 with Partnertyp geschaeftlich; lower-case herr
                // and null both give an empty Anrede and privat.
                string[] anreden = { "Frau", "Firma", "herr", null };
                for (int i = 0; i < anreden.Length; i++)
                {
                    export.Führe("INSERT INTO Kunde (kuID, anrede) VALUES (@p0, @p1)", i, anreden[i]);
                }

                new UoW(export.Ausgabe, export.Datenbank, null).Exportiere();

                string[] codes = { "2", "3", string.Empty, string.Empty };
                string[] partnertypen = { "privat", "geschaeftlich", "privat", "privat" };
                for (int i = 0; i < anreden.Length; i++)
                {
                    // Null name, first name and postcode appear in the folder name as the words
                    // Nachname, Vorname and PLZ.
                    XmlElement partner = export.LesePartner("Nachname_Vorname_PLZ_" + i);
                    Assert.Equal(codes[i], partner["Anrede"].InnerText);
                    Assert.Equal(partnertypen[i], partner["Partnertyp"].InnerText);
                }
            }
        }

        [Fact]
        public void Exportiere_SetztFamilienstandUndGeburtsdatum()
        {
            using (Testexport export = new Testexport())
            {
                string[] familienstände = { "Ledig", "geschieden", "Verwitwet", "Getrennt lebend", "Eheähnliche Gemeinschaft", "Eingetragene Lebenspartnerschaft", "Sonstiges", "unbekannt", null };
                for (int i = 0; i < familienstände.Length; i++)
                {
                    // Only row 0 has a birth date, with a time of day: 1985-11-30 14:45 must be
                    // written as 1985-11-30.
                    export.Führe("INSERT INTO Kunde (kuID, familienstand, gebdat) VALUES (@p0, @p1, @p2)", i, familienstände[i], i == 0 ? new DateTime(1985, 11, 30, 14, 45, 0) : (object)null);
                }

                new UoW(export.Ausgabe, export.Datenbank, null).Exportiere();

                // Ledig 1, geschieden 3, Verwitwet 4, Getrennt lebend 5, Eheähnliche Gemeinschaft
                // 6, Eingetragene Lebenspartnerschaft 7, Sonstiges 9; unbekannt and null give an
                // empty Familienstand.
                string[] codes = { "1", "3", "4", "5", "6", "7", "9", string.Empty, string.Empty };
                for (int i = 0; i < familienstände.Length; i++)
                {
                    XmlElement partner = export.LesePartner("Nachname_Vorname_PLZ_" + i);
                    Assert.Equal(codes[i], partner["Familienstand"].InnerText);
                    Assert.Equal(i == 0 ? "1985-11-30" : string.Empty, partner["Geburtsdatum"].InnerText);
                }
            }
        }

        [Fact]
        public void Exportiere_BildetOrdnerUndDateinamenMitVorgabenUndOhneVerboteneZeichen()
        {
            using (Testexport export = new Testexport())
            {
                export.Führe("INSERT INTO Arbeitgeber (agID) VALUES (@p0)", 1);
                // Name and first name carry every character Windows forbids in file names, and PLZ
                // is whitespace only.
                export.Führe("INSERT INTO Kunde (kuID, agID, name, vorname, plz) VALUES (@p0, @p1, @p2, @p3, @p4)", 7, 1, " A/B:C*D ", "E?F\"G<H>I|J\\K", "  ");
                export.Führe(AngebotEinfügen, 1, 7, "Sach:Haus", null, "<a/>");

                new UoW(export.Ausgabe, export.Datenbank, null).Exportiere();

                // Each forbidden character becomes an underscore and outer spaces are trimmed: "
                // A/B:C*D " gives A_B_C_D; the whitespace-only postcode becomes PLZ.
                Assert.Equal(new[] { "A_B_C_D_E_F_G_H_I_J_K_PLZ_7" }, Ordner(Path.Combine(export.Ausgabe, "Kunden")));
                // A null Produkt is written as Produkt, and the colon in the Sparte becomes an
                // underscore.
                Assert.Equal(new[] { "Kundendatensatz.gz", "Sach_Haus_Produkt.gz" }, Dateien(Path.Combine(export.Ausgabe, "Kunden", "A_B_C_D_E_F_G_H_I_J_K_PLZ_7")));
                // An employer row with only agID gives Name_PLZ_Ort.
                Assert.Equal(new[] { "Name_PLZ_Ort" }, Ordner(Path.Combine(export.Ausgabe, "Arbeitgeber")));
            }
        }

        #endregion Methods
    }
}
