/*
 * Maps the customer database's tables Kunde, Angebot and Arbeitgeber to LINQ to SQL entity classes
 * through attributes, with a data context opened from a connection string. A customer links to its
 * offers by kuID and to at most one employer by agID, both through association storage fields that
 * LINQ to SQL fills.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace KundenDBExport.DB
{
    /// <summary>
    /// LINQ to SQL mapping of the customer database (KuDB.sql).
    /// </summary>
    public partial class KuDBDataContext : DataContext
    {
        #region Fields

        /// <summary>
        /// Static, so every context instance shares one mapping, built from the Table, Column and
        /// Association attributes on the classes below.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The connection string goes straight to DataContext; for a .sdf data source LINQ to SQL
        /// picks the SQL Server Compact provider.
        /// </summary>
        public KuDBDataContext(string connection) : base(connection, mappingSource)
        {
        }

        #endregion Constructors

        #region Properties

        public Table<Kunde> Kunde
        {
            get { return this.GetTable<Kunde>(); }
        }

        #endregion Properties
    }

    [Table(Name = "Kunde")]
    public partial class Kunde
    {
        #region Fields

        /// <summary>
        /// Initialised here, so a customer without offers yields an empty set, never null.
        /// </summary>
        private EntitySet<Angebot> _Angebot = new EntitySet<Angebot>();

        /// <summary>
        /// Holds no entity until LINQ to SQL assigns one; with agID null the Arbeitgeber property
        /// returns null.
        /// </summary>
        private EntityRef<Arbeitgeber> _Arbeitgeber = default(EntityRef<Arbeitgeber>);

        #endregion Fields

        #region Properties

        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int kuID { get; set; }

        /// <summary>
        /// Nullable: a customer without employer keeps agID null, which the Arbeitgeber association
        /// depends on.
        /// </summary>
        [Column(DbType = "Int")]
        public int? agID { get; set; }

        [Column(DbType = "NVarChar(20)")]
        public string anrede { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string name { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string vorname { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string strasse { get; set; }

        [Column(DbType = "NVarChar(10)")]
        public string hausnr { get; set; }

        [Column(DbType = "NVarChar(10)")]
        public string plz { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string ort { get; set; }

        [Column(DbType = "NVarChar(50)")]
        public string telefon { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string email { get; set; }

        [Column(DbType = "NVarChar(50)")]
        public string nation { get; set; }

        [Column(DbType = "NVarChar(50)")]
        public string familienstand { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string beruf { get; set; }

        /// <summary>
        /// Nullable; the stored value may carry a time of day.
        /// </summary>
        [Column(DbType = "DateTime")]
        public DateTime? gebdat { get; set; }

        /// <summary>
        /// ThisKey and OtherKey both name kuID: the set holds the offers whose Angebot.kuID equals
        /// this customer's kuID.
        /// </summary>
        [Association(Name = "Kunde_Angebot", Storage = "_Angebot", ThisKey = "kuID", OtherKey = "kuID")]
        public EntitySet<Angebot> Angebot
        {
            get { return this._Angebot; }
        }

        /// <summary>
        /// IsForeignKey marks Kunde.agID as the referencing side; the property has no setter, so
        /// the link follows agID alone.
        /// </summary>
        [Association(Name = "Arbeitgeber_Kunde", Storage = "_Arbeitgeber", ThisKey = "agID", OtherKey = "agID", IsForeignKey = true)]
        public Arbeitgeber Arbeitgeber
        {
            get { return this._Arbeitgeber.Entity; }
        }

        #endregion Properties
    }

    [Table(Name = "Angebot")]
    public partial class Angebot
    {
        #region Properties

        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int anID { get; set; }

        /// <summary>
        /// NOT NULL, so every offer row points at exactly one customer.
        /// </summary>
        [Column(DbType = "Int NOT NULL")]
        public int kuID { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string sparte { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string produkt { get; set; }

        [Column(DbType = "NText")]
        public string xmlang { get; set; }

        #endregion Properties
    }

    [Table(Name = "Arbeitgeber")]
    public partial class Arbeitgeber
    {
        #region Properties

        [Column(DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int agID { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string name { get; set; }

        [Column(DbType = "NVarChar(10)")]
        public string plz { get; set; }

        [Column(DbType = "NVarChar(100)")]
        public string ort { get; set; }

        #endregion Properties
    }
}
