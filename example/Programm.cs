/*
 * Command-line entry point: prints the dependency check, then runs one export from output folder,
 * database file and optional size limit, returning 0 on success or 1 after printing any
 * exception's message.
 */
using KundenDBExport.BL;
using System;

namespace KundenDBExport.Beispiel
{
    /// <summary>
    /// Aufruf: Ausgabeordner Datenbankdatei.sdf [maximale Datenbankgröße in MB]
    /// </summary>
    internal static class Programm
    {
        #region Methods

        private static int Main(string[] args)
        {
            Console.WriteLine(Abhängigkeiten.PrüfeRahmenbedingungen());

            try
            {
                // A non-numeric third argument throws here, inside the try, so it also ends with
                // exit code 1.
                int? maxDbSizeMb = args.Length > 2 ? int.Parse(args[2]) : (int?)null;
                new UoW(args.Length > 0 ? args[0] : null, args.Length > 1 ? args[1] : null, maxDbSizeMb).Exportiere();
            }
            catch (Exception excp)
            {
                Console.WriteLine(excp.Message);
                return 1;
            }

            return 0;
        }

        #endregion Methods
    }
}
