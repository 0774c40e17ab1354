/*
 * Test fixture that makes a fresh temporary folder, builds a database there from KuDB.sql through
 * the provider registered as System.Data.SqlServerCe.3.5, and deletes the folder on Dispose. Tests
 * insert rows with Führe, run the export into Ausgabe, then read the gzip output back; LesePartner
 * unwraps the customer record's three nested XML layers down to the partner element.
 */
using System;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace KundenDBExport.Tests
{
    /// <summary>
    /// Eine eigene Datenbank aus KuDB.sql über den registrierten Provider und ein eigener
    /// Ausgabeordner, beides in einem temporären Ordner.
    /// </summary>
    internal sealed class Testexport : IDisposable
    {
        #region Fields

        /// <summary>
        /// Format N gives the GUID without hyphens; a new folder per fixture keeps tests apart.
        /// </summary>
        private readonly string ordner = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        #endregion Fields

        #region Constructors

        internal Testexport()
        {
            Directory.CreateDirectory(ordner);
            // KuDB.sql is read from the test binaries' folder, so it must be copied there; the
            // whole script runs as one command.
            Führe(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KuDB.sql")));
        }

        #endregion Constructors

        #region Methods

        internal string Datenbank => Path.Combine(ordner, "kunden.sdf");

        internal string Ausgabe => Path.Combine(ordner, "ausgabe");

        /// <summary>
        /// Führt SQL aus; die Werte gehen als Parameter @p0, @p1, … hinein.
        /// </summary>
        internal void Führe(string sql, params object[] werte)
        {
            // Resolved by invariant name on every call, so the factory must be registered before
            // the first fixture is created.
            DbProviderFactory fabrik = DbProviderFactories.GetFactory("System.Data.SqlServerCe.3.5");
            using (DbConnection verbindung = fabrik.CreateConnection())
            {
                verbindung.ConnectionString = "Data Source=" + Datenbank;
                verbindung.Open();
                using (DbCommand befehl = verbindung.CreateCommand())
                {
                    befehl.CommandText = sql;
                    for (int i = 0; i < werte.Length; i++)
                    {
                        DbParameter parameter = befehl.CreateParameter();
                        // Names follow position: werte[0] is @p0, so the SQL must use the same
                        // numbering.
                        parameter.ParameterName = "@p" + i;
                        // A parameter whose Value is null is not sent as SQL NULL, hence
                        // DBNull.Value.
                        parameter.Value = werte[i] ?? DBNull.Value;
                        befehl.Parameters.Add(parameter);
                    }
                    befehl.ExecuteNonQuery();
                }
            }
        }

        internal string LeseGZip(params string[] relativerPfad)
        {
            // The parts are joined below Ausgabe, for example Kunden, a customer folder and
            // Kundendatensatz.gz.
            using (FileStream datei = File.OpenRead(Path.Combine(Ausgabe, Path.Combine(relativerPfad))))
            using (GZipStream entpackt = new GZipStream(datei, CompressionMode.Decompress))
            using (StreamReader leser = new StreamReader(entpackt))
            {
                // StreamReader reads UTF-8 by default, matching the export's encoding, so
                // characters such as Ä come back intact.
                return leser.ReadToEnd();
            }
        }

        /// <summary>
        /// Der Partner aus dem Kundendatensatz: der Wert der Speicherdatei ist das BiPRO-Dokument,
        /// dessen Wert der Partner.
        /// </summary>
        internal XmlElement LesePartner(string kundenOrdner)
        {
            XmlDocument speicherdatei = new XmlDocument();
            speicherdatei.LoadXml(LeseGZip("Kunden", kundenOrdner, "Kundendatensatz.gz"));
            XmlDocument bipro = new XmlDocument();
            // InnerText undoes the escaping: the Speicherdatei's text is the BiPRO document, whose
            // text is again the partner XML.
            bipro.LoadXml(speicherdatei.DocumentElement.InnerText);
            XmlDocument partner = new XmlDocument();
            partner.LoadXml(bipro.DocumentElement.InnerText);

            return partner.DocumentElement;
        }

        public void Dispose()
        {
            // Recursive, so database and output go together.
            Directory.Delete(ordner, true);
        }

        #endregion Methods
    }
}
