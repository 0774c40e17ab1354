// Stand-in for SQL Server Compact 3.5's data reader, on a SqliteDataReader.
using Mono.Data.Sqlite;
using System.Collections;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        #region Fields

        private readonly SqliteDataReader sqliteLeser;

        #endregion Fields

        #region Constructors

        internal SqlCeDataReader(SqliteDataReader sqliteLeser)
        {
            this.sqliteLeser = sqliteLeser;
        }

        #endregion Constructors

        #region Methods

        public override int Depth => sqliteLeser.Depth;

        public override int FieldCount => sqliteLeser.FieldCount;

        public override bool HasRows => sqliteLeser.HasRows;

        public override bool IsClosed => sqliteLeser.IsClosed;

        public override int RecordsAffected => sqliteLeser.RecordsAffected;

        public override object this[int ordinal] => sqliteLeser[ordinal];

        public override object this[string name] => sqliteLeser[name];

        public override void Close() => sqliteLeser.Close();

        public override bool GetBoolean(int ordinal) => sqliteLeser.GetBoolean(ordinal);

        public override byte GetByte(int ordinal) => sqliteLeser.GetByte(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => sqliteLeser.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public override char GetChar(int ordinal) => sqliteLeser.GetChar(ordinal);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => sqliteLeser.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

        public override string GetDataTypeName(int ordinal) => sqliteLeser.GetDataTypeName(ordinal);

        public override DateTime GetDateTime(int ordinal) => sqliteLeser.GetDateTime(ordinal);

        public override decimal GetDecimal(int ordinal) => sqliteLeser.GetDecimal(ordinal);

        public override double GetDouble(int ordinal) => sqliteLeser.GetDouble(ordinal);

        public override IEnumerator GetEnumerator() => sqliteLeser.GetEnumerator();

        /// <summary>
        /// GetFieldType and GetDataTypeName report what Mono.Data.Sqlite derives from the SQLite
        /// column, whereas the real SqlCeDataReader reports SQL Server Compact's column types.
        /// </summary>
        public override Type GetFieldType(int ordinal) => sqliteLeser.GetFieldType(ordinal);

        public override float GetFloat(int ordinal) => sqliteLeser.GetFloat(ordinal);

        public override Guid GetGuid(int ordinal) => sqliteLeser.GetGuid(ordinal);

        public override short GetInt16(int ordinal) => sqliteLeser.GetInt16(ordinal);

        public override int GetInt32(int ordinal) => sqliteLeser.GetInt32(ordinal);

        public override long GetInt64(int ordinal) => sqliteLeser.GetInt64(ordinal);

        public override string GetName(int ordinal) => sqliteLeser.GetName(ordinal);

        public override int GetOrdinal(string name) => sqliteLeser.GetOrdinal(name);

        public override DataTable GetSchemaTable() => sqliteLeser.GetSchemaTable();

        public override string GetString(int ordinal) => sqliteLeser.GetString(ordinal);

        public override object GetValue(int ordinal) => sqliteLeser.GetValue(ordinal);

        public override int GetValues(object[] values) => sqliteLeser.GetValues(values);

        public override bool IsDBNull(int ordinal) => sqliteLeser.IsDBNull(ordinal);

        public override bool NextResult() => sqliteLeser.NextResult();

        public override bool Read() => sqliteLeser.Read();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                sqliteLeser.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
