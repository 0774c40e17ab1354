// Stand-in for SQL Server Compact 3.5's provider factory, handing the work on to Mono.Data.Sqlite.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Registered under the invariant name System.Data.SqlServerCe.3.5, where LINQ to SQL looks for
    /// the provider of a .sdf data source.
    /// </summary>
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        #region Fields

        /// <summary>
        /// DbProviderFactories reads this field.
        /// </summary>
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        #endregion Fields

        #region Methods

        public override DbConnection CreateConnection()
        {
            return new SqlCeConnection();
        }

        #endregion Methods
    }
}
