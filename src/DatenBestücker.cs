/*
 * Turns one customer record into the partner fragment of a BiPRO document by filling a template
 * from KonstanteZeichenketten with normalized field values. Free-text fields go through
 * PrüfeZeichenkette with an empty default, so null or blank values become empty strings and all
 * others are trimmed. Salutation, partner type, birth date and marital status are mapped to codes
 * or formats by the private converters.
 */
using KundenDBExport.DB;
using System;

namespace KundenDBExport.BL
{
    internal class DatenBestücker
    {
        #region Fields

        private ZeichenkettenHelfer zeichenkettenHelfer = new ZeichenkettenHelfer();

        #endregion Fields

        #region Methods

        internal string FülleTaaPartnerMitDaten(Kunde k)
        {
            string taaPartnerFormat = KonstanteZeichenketten.BiProTaaPartnerSchablone;
            string anrede = KonverterAnrede(k.anrede);
            string nachname = zeichenkettenHelfer.PrüfeZeichenkette(k.name, string.Empty);
            string strasse = zeichenkettenHelfer.PrüfeZeichenkette(k.strasse, string.Empty);
            string hausNr = zeichenkettenHelfer.PrüfeZeichenkette(k.hausnr, string.Empty);
            string plz = zeichenkettenHelfer.PrüfeZeichenkette(k.plz, string.Empty);
            string ort = zeichenkettenHelfer.PrüfeZeichenkette(k.ort, string.Empty);
            string telNr = zeichenkettenHelfer.PrüfeZeichenkette(k.telefon, string.Empty);
            string emailAdr = zeichenkettenHelfer.PrüfeZeichenkette(k.email, string.Empty);
            string vorname = zeichenkettenHelfer.PrüfeZeichenkette(k.vorname, string.Empty);
            string gebDat = KonverterGeburtsDatum(k.gebdat);
            // The partner type comes from the same salutation field, not from a separate column.
            string pType = KonverterPartnertypAnhandAnrede(k.anrede);
            string nation = zeichenkettenHelfer.PrüfeZeichenkette(k.nation, string.Empty);
            string famStand = KonverterFamilienstand(k.familienstand);
            string beruf = zeichenkettenHelfer.PrüfeZeichenkette(k.beruf, string.Empty);

            // The argument order fixes the placeholder indices: anrede is {0}, nachname {1}, and
            // so on up to beruf at {13}. pType sits at {6}, between ort and telNr, so any template
            // change must keep this numbering.
            taaPartnerFormat = string.Format(taaPartnerFormat, anrede, nachname, strasse, hausNr, plz, ort, pType, telNr, emailAdr, vorname, gebDat, nation, famStand, beruf);

            return taaPartnerFormat;
        }

        private string KonverterFamilienstand(string famStand)
        {
            string ergebnis = string.Empty;

            // The checks are not exclusive and run in order, so the last matching word wins; for
            // example "verheiratet, getrennt lebend" gives "5". Matching is by substring after
            // ToLower, so "Ledige" also gives "1". Text with no known word gives an empty string.
            if (!string.IsNullOrEmpty(famStand))
            {
                // Ledig              1
                // Verheiratet        2
                // Geschieden         3
                // Verwitwet          4
                // Getrennt lebend    5
                // Eheähnliche        6
                // Eingetragene       7
                // Sonstiges          9

                if (famStand.ToLower().Contains("ledig"))
                {
                    ergebnis = "1";
                }

                if (famStand.ToLower().Contains("verheiratet"))
                {
                    ergebnis = "2";
                }

                if (famStand.ToLower().Contains("geschieden"))
                {
                    ergebnis = "3";
                }

                if (famStand.ToLower().Contains("verwitwet"))
                {
                    ergebnis = "4";
                }

                if (famStand.ToLower().Contains("getrennt"))
                {
                    ergebnis = "5";
                }

                if (famStand.ToLower().Contains("eheähnliche"))
                {
                    ergebnis = "6";
                }

                if (famStand.ToLower().Contains("eingetragene"))
                {
                    ergebnis = "7";
                }

                if (famStand.ToLower().Contains("sonstiges"))
                {
                    ergebnis = "9";
                }
            }

            return ergebnis;
        }

        private string KonverterPartnertypAnhandAnrede(string anrede)
        {
            string ergebnis = "privat";

            if (!string.IsNullOrWhiteSpace(anrede))
            {
                // Only the exact, case-sensitive value "Firma" gives "geschaeftlich"; every other
                // value, including null or blank, stays "privat".
                if (anrede.Equals("Firma"))
                {
                    ergebnis = "geschaeftlich";
                }
            }

            return ergebnis;
        }

        /// <summary>
        /// yyyy-mm-dd
        /// </summary>
        /// <param name="gebDat"></param>
        private string KonverterGeburtsDatum(DateTime? gebDat)
        {
            string ergebnis = string.Empty;

            if (gebDat.HasValue)
            {
                // MM is the month and a missing date gives an empty string; for example 5 March
                // 1980 becomes "1980-03-05".
                ergebnis = gebDat.Value.ToString("yyyy-MM-dd");
            }

            return ergebnis;
        }

        /// <summary>
        /// 1 = Herr
        /// 2 = Frau
        /// 3 = Unternehmen
        /// </summary>
        /// <param name="anrede"></param>
        private string KonverterAnrede(string anrede)
        {
            string ergebnis = string.Empty;

            if (!string.IsNullOrWhiteSpace(anrede))
            {
                // Matching is exact and case-sensitive, so "herr" or any other value gives an
                // empty string. "Firma" gives "3" here and also sets the partner type.
                switch (anrede)
                {
                    case "Herr":
                        ergebnis = "1";
                        break;

                    case "Frau":
                        ergebnis = "2";
                        break;

                    case "Firma":
                        ergebnis = "3";
                        break;
                }
            }
            return ergebnis;
        }

        #endregion Methods
    }
}
