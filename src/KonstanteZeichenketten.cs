namespace KundenDBExport.BL
{
    /// <summary>
    /// Ordner- und Dateinamen, Fehlermeldungen und XML-Schablonen des Exports.
    /// </summary>
    internal static class KonstanteZeichenketten
    {
        #region Fields

        internal const string OrdnerFürKunden = "Kunden";

        internal const string OrdnerFürArbeitgeber = "Arbeitgeber";

        internal const string DateiNameKundendatensatz = "Kundendatensatz";

        /// <summary>
        /// Gzip-komprimiertes UTF-8, die lesende Seite erwartet die Endung .gz
        /// </summary>
        internal const string DateiEndungSpeicherdatei = ".gz";

        internal const string FehlerAusgabepfadFehlt = "Es wurde kein Ausgabepfad angegeben.";

        internal const string FehlerConnectionStringFehlt = "Es wurde kein Pfad zur Datenbankdatei angegeben.";

        internal const string FehlerDatenbankdateiFehlt = "Die Datenbankdatei wurde nicht gefunden.";

        /// <summary>
        /// {0} Anrede (1 Herr, 2 Frau, 3 Firma), {1} Name, {2} Strasse, {3} Hausnummer, {4} PLZ, {5} Ort,
        /// {6} Partnertyp, {7} Telefon, {8} E-Mail, {9} Vorname, {10} Geburtsdatum (yyyy-MM-dd), {11} Nation,
        /// {12} Familienstand (1 bis 9), {13} Beruf
        /// </summary>
        internal const string BiProTaaPartnerSchablone = "<Partner><Anrede>{0}</Anrede><Name>{1}</Name><Strasse>{2}</Strasse><Hausnummer>{3}</Hausnummer><Postleitzahl>{4}</Postleitzahl><Ort>{5}</Ort><Partnertyp>{6}</Partnertyp><Telefon>{7}</Telefon><Email>{8}</Email><Vorname>{9}</Vorname><Geburtsdatum>{10}</Geburtsdatum><Nation>{11}</Nation><Familienstand>{12}</Familienstand><Beruf>{13}</Beruf></Partner>";

        /// <summary>
        /// {0} der maskierte Partner als Textwert
        /// </summary>
        internal const string BiproSchablone = "<BiPRO>{0}</BiPRO>";

        /// <summary>
        /// {0} das BiPRO-Dokument als Text ohne spitze Klammern und Anführungszeichen
        /// </summary>
        internal const string SpeicherdateiSchablone = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Speicherdatei>{0}</Speicherdatei>";

        #endregion Fields
    }
}
