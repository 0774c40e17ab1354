/*
 * Checks PrüfeRahmenbedingungen against registry values the test writes itself: the SQL Server
 * Compact install key and the .NET 4 Release number. It changes the values step by step, compares
 * the returned text, and deletes both keys in a finally block so later runs start without them.
 */
using KundenDBExport.BL;
using Microsoft.Win32;
using System;
using Xunit;

namespace KundenDBExport.Tests
{
    /// <summary>
    /// Schreibt in LocalMachine; .ci/run legt sie mit MONO_REGISTRY_PATH in einen temporären Ordner.
    /// </summary>
    public class AbhängigkeitenTests
    {
        #region Fields

        private const string SqlCeSchlüssel = @"SOFTWARE\Wow6432Node\Microsoft\Microsoft SQL Server Compact Edition\v3.5";

        private const string DotNetSchlüssel = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        #endregion Fields

        #region Methods

        private static void SetzeWert(string schlüssel, string name, object wert)
        {
            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(schlüssel))
            {
                regKey.SetValue(name, wert);
            }
        }

        private static void EntferneSchlüssel()
        {
            // false: a missing key is not an error, so cleanup also works when a key was never
            // created.
            Registry.LocalMachine.DeleteSubKeyTree(SqlCeSchlüssel, false);
            Registry.LocalMachine.DeleteSubKeyTree(DotNetSchlüssel, false);
        }

        [Fact]
        public void PrüfeRahmenbedingungen_LiestRegistry()
        {
            try
            {
                SetzeWert(SqlCeSchlüssel, "InstallDir", @"C:\Program Files (x86)\Microsoft SQL Server Compact Edition\v3.5\");
                // 379893 is accepted as 4.5.2 present; the next step shows 379892 already yields
                // fehlt.
                SetzeWert(DotNetSchlüssel, "Release", 379893);
                Assert.Equal(".Net 4.5.2 vorhanden - SQLCE 3.5 vorhanden", Abhängigkeiten.PrüfeRahmenbedingungen());

                SetzeWert(DotNetSchlüssel, "Release", 379892);
                Assert.Equal(".Net 4.5.2 fehlt - SQLCE 3.5 vorhanden", Abhängigkeiten.PrüfeRahmenbedingungen());

                SetzeWert(DotNetSchlüssel, "Release", "379893");
                // A string instead of an int makes the check return an InvalidCastException's
                // message, so the cast failure is caught inside and reported as text.
                Assert.Equal(new InvalidCastException().Message, Abhängigkeiten.PrüfeRahmenbedingungen());

                EntferneSchlüssel();
                // With both keys deleted, both parts of the result read fehlt.
                Assert.Equal(".Net 4.5.2 fehlt - SQLCE 3.5 fehlt", Abhängigkeiten.PrüfeRahmenbedingungen());
            }
            finally
            {
                EntferneSchlüssel();
            }
        }

        #endregion Methods
    }
}
