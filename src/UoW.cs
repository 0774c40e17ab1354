/*
 * Exports every customer in a database file into a folder tree of GZip-compressed files. The
 * constructor stores the output path, the database path and a size limit. Exportiere checks these
 * and creates the customer and employer folders. For each customer it then writes a record file
 * built from the BiPRO partner template and writes each offer's stored XML as its own file. When
 * the customer has an employer, it copies the customer's folder under that employer's folder. All
 * file work goes through one DateisystemHelfer created in Exportiere, so the private write methods
 * rely on that call having set it.
 */
using KundenDBExport.DB;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

namespace KundenDBExport.BL
{
    /// <summary>
    /// Libre Office erwartet eine Datei mit der Endung .gz (UTF-8 und  gz compression)
    /// </summary>
    public class UoW
    {
        #region Fields

        private DateisystemHelfer dateiSystemHelfer;

        private string ausgabePfad = string.Empty;

        private ZeichenkettenHelfer zeichenKettenHelfer = new ZeichenkettenHelfer();
        private XmlErzeuger xmlErzeuger = new XmlErzeuger();

        private string connectionString = string.Empty;
        private string maximumDbSize = string.Empty;

        private DatenBestücker datenBestücker = new DatenBestücker();

        #endregion Fields

        #region Constructors

        public UoW(string ausPfad, string conString, int? maxDbSize)
        {
            connectionString = conString;
            ausgabePfad = ausPfad;

            if (maxDbSize.HasValue)
            {
                // Null and any value outside 16 to 4091 fall back to "512"; for example 10 becomes
                // "512" and 1024 stays "1024".
                if (maxDbSize < 16 || maxDbSize > 4091) // 16Mb bis 4091Mb
                {
                    maximumDbSize = "512";
                }
                else
                {
                    maximumDbSize = maxDbSize.ToString();
                }
            }
            else
            {
                maximumDbSize = "512";
            }
        }

        #endregion Constructors

        #region Methods

        public void Exportiere()
        {
            // The precondition check uses File.Exists on the bare file path, so the field keeps
            // it and the full connection string is only built here.
            PrüfeVorbedingungen();
            string kompletterConnectionString = ErzeugeKomplettenConnectionString();

            // Created here, so SchreibeKundenDatensatz, SchreibeAngebot and
            // KopiereKundeZuArbeitgeber only work after this line within the same call.
            dateiSystemHelfer = new DateisystemHelfer(ausgabePfad);
            dateiSystemHelfer.ErzeugeVerzeichnisRelativZurBasis(KonstanteZeichenketten.OrdnerFürKunden);
            dateiSystemHelfer.ErzeugeVerzeichnisRelativZurBasis(KonstanteZeichenketten.OrdnerFürArbeitgeber);

            using (KuDBDataContext context = new KuDBDataContext(kompletterConnectionString))
            {
                context.Connection.Open();
                context.Connection.BeginTransaction(IsolationLevel.ReadCommitted);
                // All customers are loaded into a list before any file is written.
                List<Kunde> kunden = context.Kunde.ToList();

                foreach (Kunde k in kunden)
                {
                    // kundenOrdnerName stays relative for the helper's relative-path methods.
                    // ausgabeMitKundenPfad joins it with the output path for the writers, which
                    // take full paths.
                    string kundenOrdnerName = dateiSystemHelfer.KombinierePfade(KonstanteZeichenketten.OrdnerFürKunden, ErzeugeOrdnerName(k));
                    string ausgabeMitKundenPfad = dateiSystemHelfer.KombinierePfade(ausgabePfad, kundenOrdnerName);

                    dateiSystemHelfer.ErzeugeVerzeichnisRelativZurBasis(kundenOrdnerName);

                    SchreibeKundenDatensatz(k, ausgabeMitKundenPfad);

                    foreach (Angebot an in k.Angebot)
                    {
                        SchreibeAngebot(an, ausgabeMitKundenPfad);
                    }

                    // Runs after the customer's files are written, because the copy takes whatever
                    // files are already in the customer folder.
                    if (k.agID.HasValue)
                    {
                        KopiereKundeZuArbeitgeber(k, kundenOrdnerName);
                    }
                }
            }
        }

        private void SchreibeAngebot(Angebot an, string pfadOhneDateinamen)
        {
            string angebotsDateiName = ErzeugeDateiNamen(an);
            string inhaltAngebotsDatei = ErzeugeInhaltBTNetFile(an);

            string dateiPfad = dateiSystemHelfer.KombinierePfade(pfadOhneDateinamen, angebotsDateiName);

            SchreibeGZipDatei(dateiPfad, inhaltAngebotsDatei);
        }

        private void SchreibeKundenDatensatz(Kunde ku, string pfadOhneDateinamen)
        {
            string dateipfad = dateiSystemHelfer.KombinierePfade(pfadOhneDateinamen, KonstanteZeichenketten.DateiNameKundendatensatz + KonstanteZeichenketten.DateiEndungSpeicherdatei);
            string taaPartnerInhalt = datenBestücker.FülleTaaPartnerMitDaten(ku);
            // The partner fragment is placed in the BiPRO template first. The resulting XML is
            // then escaped and wrapped in the save file template.
            XmlDocument biproDoc = xmlErzeuger.ErzeugeBiPROAusSchablone(taaPartnerInhalt);

            // The BiPRO XML is turned into escaped text so it can go in as a value inside the
            // save file template.
            string innerXml = zeichenKettenHelfer.KonvertiereNachOhneSpitzeKlammern(biproDoc.InnerXml);

            XmlDocument speicherdateiDoc = xmlErzeuger.ErzeugeSpeicherdatei(innerXml);
            SchreibeGZipDatei(dateipfad, speicherdateiDoc.InnerXml);
        }

        private void SchreibeGZipDatei(string dateiPfad, string inhalt)
        {
            dateiSystemHelfer.SchreibeGZipComprimierteDatei(dateiPfad, inhalt);
        }

        private void KopiereKundeZuArbeitgeber(Kunde ku, string relativerPfad)
        {
            // The employer folder name comes from the employer's name, PLZ and Ort, so customers
            // with the same employer share one folder. Inside it, each customer gets a subfolder
            // named like its own customer folder.
            string arbeitgeberPfad = dateiSystemHelfer.KombinierePfade(KonstanteZeichenketten.OrdnerFürArbeitgeber, ErzeugeOrdnerName(ku.Arbeitgeber));

            dateiSystemHelfer.ErzeugeVerzeichnisRelativZurBasis(arbeitgeberPfad);

            string zielPfad = dateiSystemHelfer.KombinierePfade(arbeitgeberPfad, ErzeugeOrdnerName(ku));

            // Both paths are relative and are resolved against the output base directory.
            dateiSystemHelfer.KopiereVerzeichnisRelativ(relativerPfad, zielPfad);
        }

        private void PrüfeVorbedingungen()
        {
            if (string.IsNullOrWhiteSpace(ausgabePfad))
            {
                throw new IOException(KonstanteZeichenketten.FehlerAusgabepfadFehlt);
            }

            if (string.IsNullOrWhiteSpace(connectionString))
            {
                throw new IOException(KonstanteZeichenketten.FehlerConnectionStringFehlt);
            }

            // File.Exists on the raw value requires connectionString to hold a bare database file
            // path, not a full connection string. The path is traced before the throw.
            if (!File.Exists(connectionString))
            {
                Trace.WriteLine($"Übergebener DBPfad {connectionString}");
                throw new FileNotFoundException(KonstanteZeichenketten.FehlerDatenbankdateiFehlt);
            }
        }

        private string ErzeugeKomplettenConnectionString()
        {
            // Example: path C:\db\kunden.sdf with no size given yields "Data
            // Source=C:\db\kunden.sdf;Max Database Size=512".
            return $"Data Source={connectionString};Max Database Size={maximumDbSize}";
        }

        private string ErzeugeOrdnerName(Kunde k)
        {
            // Blank fields are replaced by placeholder words and the others are trimmed.
            // Characters not allowed in file names then become "_". For example, a customer with
            // all three fields empty and kuID 7 gives "Nachname_Vorname_PLZ_7".
            string ordnerName = zeichenKettenHelfer.VerknüpfeZeichenketten("_", zeichenKettenHelfer.PrüfeZeichenkette(k.name, "Nachname"), zeichenKettenHelfer.PrüfeZeichenkette(k.vorname, "Vorname"), zeichenKettenHelfer.PrüfeZeichenkette(k.plz, "PLZ"), k.kuID.ToString());
            ordnerName = zeichenKettenHelfer.BereinigeDateiNamen(ordnerName);

            return ordnerName;
        }

        private string ErzeugeOrdnerName(Arbeitgeber ag)
        {
            string ordnerName = zeichenKettenHelfer.VerknüpfeZeichenketten("_", zeichenKettenHelfer.PrüfeZeichenkette(ag.name, "Name"), zeichenKettenHelfer.PrüfeZeichenkette(ag.plz, "PLZ"), zeichenKettenHelfer.PrüfeZeichenkette(ag.ort, "Ort"));
            return zeichenKettenHelfer.BereinigeDateiNamen(ordnerName);
        }

        private string ErzeugeDateiNamen(Angebot an)
        {
            // The parts are joined with "_" and the extension is appended with no separator, so
            // empty sparte and produkt give "Sparte_Produkt" plus the extension. Two offers of one
            // customer with equal sparte and produkt map to the same file, and the later write
            // replaces the earlier one.
            string dateiNamenOhneEndung = zeichenKettenHelfer.VerknüpfeZeichenketten("_", zeichenKettenHelfer.PrüfeZeichenkette(an.sparte, "Sparte"), zeichenKettenHelfer.PrüfeZeichenkette(an.produkt, "Produkt"));
            dateiNamenOhneEndung = zeichenKettenHelfer.VerknüpfeZeichenketten(string.Empty, dateiNamenOhneEndung, KonstanteZeichenketten.DateiEndungSpeicherdatei);
            dateiNamenOhneEndung = zeichenKettenHelfer.BereinigeDateiNamen(dateiNamenOhneEndung);

            return dateiNamenOhneEndung;
        }

        private string ErzeugeInhaltBTNetFile(Angebot ang)
        {
            // The offer's stored XML text is written unchanged.
            return ang.xmlang;
        }

        #endregion Methods
    }
}
