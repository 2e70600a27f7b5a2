/*
 * Entity Framework 6 context over an existing database: it reads the connection string named
 * DortarioEntities from configuration, turns off database initialization, and maps each entity
 * class to a table of the same, unpluralized name. Each DbSet exposes one table for LINQ queries,
 * with changes written back through SaveChanges.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace BELVONIA.Dal.DataModel
{
    public partial class DortarioEntities : DbContext
    {
        /// <summary>
        /// The name= form makes EF look the connection string up in the config file and throw if it
        /// is absent, instead of treating the text as a database name.
        /// </summary>
        public DortarioEntities()
            : base("name=DortarioEntities")
        {
        }

        /// <summary>
        /// Runs once per AppDomain before the first context is created.
        /// </summary>
        static DortarioEntities()
        {
            // A null initializer means EF never creates, drops or migrates the database and does
            // not check the model against it; the schema has to exist already.
            Database.SetInitializer<DortarioEntities>(null);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this EF would look for tables such as BookServices or Donations; with it,
            // BookService maps to table BookService whatever the DbSet property is called.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        /// <summary>
        /// Being virtual, these can be overridden by a derived context or a test double.
        /// </summary>
        public virtual DbSet<A_U_Management> A_U_Management { get; set; }
        public virtual DbSet<A_U_RoleMaster> A_U_RoleMaster { get; set; }
        public virtual DbSet<BookService> BookServices { get; set; }
        public virtual DbSet<BookServiceList> BookServiceLists { get; set; }
        public virtual DbSet<C_Activity> C_Activity { get; set; }
        public virtual DbSet<C_City> C_City { get; set; }
        public virtual DbSet<C_Country> C_Country { get; set; }
        public virtual DbSet<C_Groupcreation> C_Groupcreation { get; set; }
        public virtual DbSet<C_Images> C_Images { get; set; }
        public virtual DbSet<C_MP3> C_MP3 { get; set; }
        public virtual DbSet<C_MP4> C_MP4 { get; set; }
        public virtual DbSet<C_State> C_State { get; set; }
        public virtual DbSet<C_Subactivity> C_Subactivity { get; set; }
        public virtual DbSet<CasteMaster> CasteMasters { get; set; }
        public virtual DbSet<DesignationMaster> DesignationMasters { get; set; }
        /// <summary>
        /// Devotees_List keeps its underscore in the table name, since only pluralization is turned
        /// off.
        /// </summary>
        public virtual DbSet<Devotees_List> Devotees_List { get; set; }
        public virtual DbSet<DevoteesMail> DevoteesMails { get; set; }
        public virtual DbSet<DevoteesMailDocument> DevoteesMailDocuments { get; set; }
        public virtual DbSet<Donation> Donations { get; set; }
        public virtual DbSet<DonationCatrgory> DonationCatrgories { get; set; }
        public virtual DbSet<DonationEntry> DonationEntries { get; set; }
        public virtual DbSet<DynamicBlog> DynamicBlogs { get; set; }
        public virtual DbSet<DynamicNotificationn> DynamicNotificationns { get; set; }
        public virtual DbSet<Feedback> Feedbacks { get; set; }
        public virtual DbSet<GroupMembersDetail> GroupMembersDetails { get; set; }
        public virtual DbSet<ImageUploadCategory> ImageUploadCategories { get; set; }
        public virtual DbSet<KumbhaabhishekaDevotee> KumbhaabhishekaDevotees { get; set; }
        public virtual DbSet<Mail_Master> Mail_Master { get; set; }
        public virtual DbSet<Masa> Masas { get; set; }
        public virtual DbSet<Month> Months { get; set; }
        public virtual DbSet<MonthlyDonorsList> MonthlyDonorsLists { get; set; }
        public virtual DbSet<Nakshatra> Nakshatras { get; set; }
        public virtual DbSet<Notification> Notifications { get; set; }
        public virtual DbSet<OnlineDonation> OnlineDonations { get; set; }
        public virtual DbSet<Paksha> Pakshas { get; set; }
        public virtual DbSet<PdfDocDetail> PdfDocDetails { get; set; }
        public virtual DbSet<PrasadaSent> PrasadaSents { get; set; }
        public virtual DbSet<Rashi> Rashis { get; set; }
        public virtual DbSet<Seva> Sevas { get; set; }
        public virtual DbSet<Tithi> Tithis { get; set; }
        public virtual DbSet<TransactionTable> TransactionTables { get; set; }
        public virtual DbSet<VolunteerMail> VolunteerMails { get; set; }
        public virtual DbSet<VolunteerMailDocument> VolunteerMailDocuments { get; set; }
        public virtual DbSet<VolunteerRegistration> VolunteerRegistrations { get; set; }
        public virtual DbSet<YearMaster> YearMasters { get; set; }
    }
}
