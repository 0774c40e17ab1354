// Stand-in for SQL Server Compact 3.5's connection: the .sdf file is a SQLite database.
using Mono.Data.Sqlite;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Takes the connection string as SQL Server Compact does ("Data Source=…;Max Database Size=…");
    /// SQLite ignores the size.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        #region Fields

        internal readonly SqliteConnection SqliteVerbindung = new SqliteConnection();

        #endregion Fields

        #region Methods

        public override string ConnectionString
        {
            get { return SqliteVerbindung.ConnectionString; }
            set { SqliteVerbindung.ConnectionString = value; }
        }

        public override string Database => SqliteVerbindung.Database;

        public override string DataSource => SqliteVerbindung.DataSource;

        public override string ServerVersion => SqliteVerbindung.ServerVersion;

        public override ConnectionState State => SqliteVerbindung.State;

        public override void ChangeDatabase(string databaseName) => SqliteVerbindung.ChangeDatabase(databaseName);

        public override void Close() => SqliteVerbindung.Close();

        public override void Open() => SqliteVerbindung.Open();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => SqliteVerbindung.BeginTransaction(isolationLevel);

        protected override DbCommand CreateDbCommand() => new SqlCeCommand(this);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SqliteVerbindung.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
