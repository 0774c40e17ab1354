/*
 * Wraps file system work under one base directory that is fixed at construction. It creates that
 * directory and its subdirectories, joins paths, copies a directory's files and writes text as a
 * GZip file. Methods that take relative paths resolve them against zielBasisVerzeichnis, which the
 * constructor sets through ErzeugeBasisVerzeichnis.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace KundenDBExport.BL
{
    internal class DateisystemHelfer
    {
        #region Fields

        /// <summary>
        /// Set by ErzeugeBasisVerzeichnis; every method that takes a relative path depends on it.
        /// </summary>
        private DirectoryInfo zielBasisVerzeichnis;

        #endregion Fields

        #region Constructors

        internal DateisystemHelfer(string ziel)
        {
            ErzeugeBasisVerzeichnis(ziel);
        }

        #endregion Constructors

        #region Methods

        internal void ErzeugeBasisVerzeichnis(string ganzerPfad)
        {
            // Both branches leave the field pointing at the directory; CreateDirectory also
            // creates any missing parent folders.
            if (!Directory.Exists(ganzerPfad))
            {
                zielBasisVerzeichnis = Directory.CreateDirectory(ganzerPfad);
            }
            else
            {
                zielBasisVerzeichnis = new DirectoryInfo(ganzerPfad);
            }
        }

        internal void ErzeugeVerzeichnisRelativZurBasis(string relativerPfad)
        {
            // If relativerPfad is rooted, Path.Combine drops the base and the rooted path is used
            // as given.
            string zielPfad = KombinierePfade(zielBasisVerzeichnis.FullName, relativerPfad);

            if (!Directory.Exists(zielPfad))
            {
                Directory.CreateDirectory(zielPfad);
            }
        }

        internal string KombinierePfade(params string[] pfade)
        {
            return Path.Combine(pfade);
        }

        internal void KopiereVerzeichnisRelativ(string relativeQuelle, string relativesZiel)
        {
            string sourcePath = Path.Combine(zielBasisVerzeichnis.FullName, relativeQuelle);
            string targetPath = Path.Combine(zielBasisVerzeichnis.FullName, relativesZiel);

            DirectoryInfo dir = new DirectoryInfo(sourcePath);
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourcePath);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!Directory.Exists(targetPath))
            {
                Directory.CreateDirectory(targetPath);
            }

            // Only the files directly inside the source folder are copied. Files of the same name
            // in the target are overwritten.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string tempPath = Path.Combine(targetPath, file.Name);
                file.CopyTo(tempPath, true);
            }
        }

        internal void SchreibeGZipComprimierteDatei(string kompletterDateipfad, string inhalt)
        {
            // The text is encoded as UTF-8 and streamed through GZipStream into a new or truncated
            // file. The GZipStream is disposed first, which flushes the compressed data before the
            // file stream closes.
            using (MemoryStream fs = new MemoryStream(Encoding.UTF8.GetBytes(inhalt)))
            {
                using (FileStream orgFileStream = File.Create(kompletterDateipfad))
                {
                    using (GZipStream gzipStream = new GZipStream(orgFileStream, CompressionMode.Compress))
                    {
                        fs.CopyTo(gzipStream);
                    }
                }
            }
        }

        #endregion Methods
    }
}
