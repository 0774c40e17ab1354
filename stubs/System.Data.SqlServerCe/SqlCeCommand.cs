// Stand-in for SQL Server Compact 3.5's command, on a SqliteCommand.
using Mono.Data.Sqlite;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// LINQ to SQL casts every reader of a SQL CE connection to SqlCeDataReader, so readers are
    /// wrapped in that type.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand
    {
        #region Fields

        private readonly SqliteCommand sqliteBefehl = new SqliteCommand();

        private SqlCeConnection verbindung;

        #endregion Fields

        #region Constructors

        internal SqlCeCommand(SqlCeConnection verbindung)
        {
            DbConnection = verbindung;
        }

        #endregion Constructors

        #region Methods

        public override string CommandText
        {
            get { return sqliteBefehl.CommandText; }
            // The SQL text reaches SQLite unchanged, so statements run in SQLite's dialect,
            // whereas the real SqlCeCommand runs SQL Server Compact's own dialect.
            set { sqliteBefehl.CommandText = value; }
        }

        public override int CommandTimeout
        {
            get { return sqliteBefehl.CommandTimeout; }
            set { sqliteBefehl.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return sqliteBefehl.CommandType; }
            set { sqliteBefehl.CommandType = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return sqliteBefehl.DesignTimeVisible; }
            set { sqliteBefehl.DesignTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return sqliteBefehl.UpdatedRowSource; }
            set { sqliteBefehl.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return verbindung; }
            set
            {
                verbindung = (SqlCeConnection)value;
                sqliteBefehl.Connection = verbindung?.SqliteVerbindung;
            }
        }

        protected override DbParameterCollection DbParameterCollection => sqliteBefehl.Parameters;

        protected override DbTransaction DbTransaction
        {
            get { return sqliteBefehl.Transaction; }
            set { sqliteBefehl.Transaction = (SqliteTransaction)value; }
        }

        public override void Cancel() => sqliteBefehl.Cancel();

        protected override DbParameter CreateDbParameter() => sqliteBefehl.CreateParameter();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new SqlCeDataReader(sqliteBefehl.ExecuteReader(behavior));

        public override int ExecuteNonQuery() => sqliteBefehl.ExecuteNonQuery();

        public override object ExecuteScalar() => sqliteBefehl.ExecuteScalar();

        public override void Prepare() => sqliteBefehl.Prepare();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                sqliteBefehl.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
