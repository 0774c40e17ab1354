/*
 * Reports whether two runtime prerequisites are installed by reading values from the 32-bit view
 * of the local machine registry. PrüfeRahmenbedingungen calls both private checks and fills their
 * results into one status string. Each check asks HoleValueAusRegistry for one value and treats a
 * missing value as absent. The hive and view are shared constants, so every lookup made by the
 * checks reads the same place.
 */
using Microsoft.Win32;

namespace KundenDBExport.BL
{
    public static class Abhängigkeiten
    {
        #region Fields

        /// <summary>
        /// Hive and view that both private checks pass to HoleValueAusRegistry.
        /// </summary>
        private const RegistryHive registryHive = RegistryHive.LocalMachine;

        private const RegistryView registryView = RegistryView.Registry32;

        #endregion Fields

        #region Methods

        private static bool PrüfeObSQLCEVorhanden()
        {
            bool ergebnis = false;

            // Only the existence of the InstallDir value counts; its content is never inspected.
            object sqlceInstallDir = HoleValueAusRegistry(registryHive, registryView, @"SOFTWARE\Wow6432Node\Microsoft\Microsoft SQL Server Compact Edition\v3.5", @"InstallDir");

            if (sqlceInstallDir != null)
            {
                ergebnis = true;
            }

            return ergebnis;
        }

        /// <summary>
        /// Prüft auf SQLCE 3.5 und auf .Net 4.5.2
        /// </summary>
        public static string PrüfeRahmenbedingungen()
        {
            string ergebnis = @".Net 4.5.2 {0} - SQLCE 3.5 {1}";

            string pfSQLCE = "fehlt";
            string pfNET452 = "fehlt";
            // Any exception from either check, such as a failed cast of the Release value,
            // replaces the whole result with the exception message.
            try
            {
                bool erfolgSQLCE = PrüfeObSQLCEVorhanden();
                bool erfolgDotNetVorhanden = PrüfeObDotNet45Vorhanden();

                if (erfolgDotNetVorhanden)
                {
                    pfNET452 = "vorhanden";
                }

                if (erfolgSQLCE)
                {
                    pfSQLCE = "vorhanden";
                }

                // Example: .NET found and SQLCE missing gives ".Net 4.5.2 vorhanden - SQLCE 3.5
                // fehlt".
                ergebnis = string.Format(ergebnis, pfNET452, pfSQLCE);
            }
            catch (System.Exception excp)
            {
                ergebnis = excp.Message;
            }

            return ergebnis;
        }

        private static bool PrüfeObDotNet45Vorhanden()
        {
            bool ergebnis = false;
            object regWert = HoleValueAusRegistry(registryHive, registryView, @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\", @"Release");

            if (regWert != null)
            {
                // The value is cast to int, so a value of another type throws here. A value of
                // 379893 or higher counts as present; 379892 does not.
                if ((int)regWert >= 379893)
                {
                    ergebnis = true;
                }
            }

           return ergebnis;
        }

        /// <summary>
        /// Holt aus der Registry den gesuchten Wert zurück, alle Aufrufe auf die Registry sind auf LocalMachine 32 Bit limitiert!
        /// Sollte der Wert nicht im Registry zu finden sein, wird ein NULL zurückgeliefert!!!
        /// </summary>
        /// <param name="subkey">Abzufragende Schlüssel</param>
        /// <param name="valBezeichner">Name des abzufragenden Wertes</param>
        internal static object HoleValueAusRegistry(RegistryHive regHive, RegistryView regView, string subkey, string valBezeichner)
        {
            object ergebnis = null;

            // OpenSubKey returns null for a missing subkey, and using accepts a null resource, so
            // a missing key just leads to the null result below.
            using (RegistryKey regKey = RegistryKey.OpenBaseKey(regHive, regView).OpenSubKey(subkey))
            {
                if (regKey != null)
                {
                    if (regKey.GetValue(valBezeichner) != null)
                    {
                        return regKey.GetValue(valBezeichner);
                    }
                }
            }

            return ergebnis;
        }

        #endregion Methods
    }
}
