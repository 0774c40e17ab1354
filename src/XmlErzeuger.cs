/*
 * Builds XmlDocuments from string templates in KonstanteZeichenketten by inserting one value at
 * placeholder {0} and parsing the result with LoadXml. LoadXml throws if the filled template is
 * not well-formed XML.
 */
using System.Security;
using System.Xml;

namespace KundenDBExport.BL
{
    internal class XmlErzeuger
    {
        #region Methods

        internal XmlDocument ErzeugeBiPROAusSchablone(string taaPartner)
        {
            XmlDocument ergebnis = new XmlDocument();

            // SecurityElement.Escape turns <, >, &, quotes and apostrophes into entities, so the
            // fragment goes in as text. ErzeugeSpeicherdatei inserts its input as given.
            taaPartner = xmlEscape(taaPartner);

            string schablone = string.Format(KonstanteZeichenketten.BiproSchablone, taaPartner);

            ergebnis.LoadXml(schablone);

            return ergebnis;
        }

        internal XmlDocument ErzeugeSpeicherdatei(string inhalt)
        {
            string schablone = string.Format(KonstanteZeichenketten.SpeicherdateiSchablone, inhalt);
            XmlDocument ergebnis = new XmlDocument();

            ergebnis.LoadXml(schablone);

            return ergebnis;
        }

        internal string xmlEscape(string input)
        {
            return SecurityElement.Escape(input);
        }

        #endregion Methods
    }
}
