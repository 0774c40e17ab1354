using System;

namespace KundenDBExport.BL
{
    internal class ZeichenkettenHelfer
    {
        #region Methods

        /// <summary>
        /// Reverses KonvertiereNachOhneSpitzeKlammern; "&amp;amp;" goes back last, so entities that
        /// were in the XML before come back unchanged.
        /// </summary>
        internal string KonvertiereNachMitSpitzenKlammern(string xmlOhneSpitzeKlammern)
        {
            string ergebnis = xmlOhneSpitzeKlammern;

            ergebnis = ErsetzeString(ergebnis, @"&lt;", @"<");
            ergebnis = ErsetzeString(ergebnis, @"&quot;", "\"");
            ergebnis = ErsetzeString(ergebnis, @"&gt;", @">");
            ergebnis = ErsetzeString(ergebnis, @"&#x0A;&#x0D;", Environment.NewLine);
            ergebnis = ErsetzeString(ergebnis, @"&amp;", @"&");

            return ergebnis;
        }

        internal string KonvertiereNachOhneSpitzeKlammern(string xmlMitSpitzenKlammern)
        {
            string ergebnis = xmlMitSpitzenKlammern;

            // "&" is escaped first, so entities already in the XML survive the way back. The
            // newline follows, because its replacement brings in "&" but no angle brackets or
            // quotes, which the later steps would change.
            ergebnis = ErsetzeString(ergebnis, @"&", @"&amp;");
            ergebnis = ErsetzeString(ergebnis, Environment.NewLine, @"&#x0A;&#x0D;");
            ergebnis = ErsetzeString(ergebnis, @">", @"&gt;");
            ergebnis = ErsetzeString(ergebnis, "\"", @"&quot;");
            ergebnis = ErsetzeString(ergebnis, @"<", @"&lt;");

            return ergebnis;
        }

        internal string ErsetzeString(string inputString, string zuErsetzen, string mitErsetzen)
        {
            return inputString.Replace(zuErsetzen, mitErsetzen);
        }

        /// <summary>
        /// Replaces the characters Windows does not allow in file names with "_"; control
        /// characters and trailing dots or spaces are left unchanged.
        /// </summary>
        internal string BereinigeDateiNamen(string dateiName)
        {
            string ersatzZeichen = @"_";
            string modDateiname = dateiName;
            modDateiname = ErsetzeString(modDateiname, @"*", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @"|", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @"\", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @":", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @"""", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @"<", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @">", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @"?", ersatzZeichen);
            modDateiname = ErsetzeString(modDateiname, @"/", ersatzZeichen);

            return modDateiname;
        }

        /// <summary>
        /// Whitespace-only or null input gives the default unchanged; any other input is trimmed.
        /// </summary>
        internal string PrüfeZeichenkette(string input, string defaultWert)
        {
            string ergebnis = defaultWert;

            if (!string.IsNullOrWhiteSpace(input))
            {
                ergebnis = input.Trim();
            }
            else return ergebnis;

            return ergebnis;
        }

        /// <summary>
        /// Verbindet auf gelichem Wege die übergebenen Zeichenketten
        /// </summary>
        /// <param name="verbinder">Das Zeichen was zur Verknüpfung genutzt wird, darf auch leer sein</param>
        /// <param name="args">Beliebige anzahl an ZK zur Verbindung</param>
        internal string VerknüpfeZeichenketten(string verbinder, params string[] args)
        {
            return string.Join(verbinder, args);
        }

        #endregion Methods
    }
}
