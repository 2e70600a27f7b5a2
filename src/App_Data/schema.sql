CREATE TABLE A_U_Management (
    UserID INTEGER PRIMARY KEY AUTOINCREMENT,
    FirstName TEXT,
    MiddleName TEXT,
    FullName TEXT,
    UserName TEXT,
    Email TEXT,
    PhoneNumber TEXT,
    Password TEXT,
    ConfirmPassword TEXT,
    City INTEGER,
    State INTEGER,
    Country INTEGER,
    AddressLineone TEXT,
    AddressLinetwo TEXT,
    Landmark TEXT,
    Pincode TEXT,
    RoleId INTEGER
);

CREATE TABLE A_U_RoleMaster (
    RoleID INTEGER PRIMARY KEY AUTOINCREMENT,
    RoleName TEXT
);

CREATE TABLE BookService (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ServicerName TEXT,
    ServiceName TEXT,
    ServiceDate TEXT,
    ServiceBookingID TEXT,
    Address TEXT,
    Amount TEXT,
    ServiceDuration TEXT,
    TotalPeople TEXT,
    PersonName TEXT,
    PersonGothra TEXT,
    PersonNakshathra TEXT,
    PersonRashi TEXT,
    PhoneNumber TEXT,
    PanNumber TEXT,
    Email TEXT,
    RoomsNeeded TEXT
);

CREATE TABLE BookServiceList (
    Id INTEGER PRIMARY KEY AUTOINCREMENT
);

CREATE TABLE C_Activity (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ActivityName TEXT,
    Description TEXT,
    CreatedBy TEXT
);

CREATE TABLE C_City (
    CityID INTEGER PRIMARY KEY AUTOINCREMENT,
    CityName TEXT,
    CityCntID INTEGER,
    CityStateID INTEGER
);

CREATE TABLE C_Country (
    CntID INTEGER PRIMARY KEY AUTOINCREMENT,
    CntName TEXT,
    CrBy TEXT
);

CREATE TABLE C_Groupcreation (
    CommitteeID INTEGER PRIMARY KEY AUTOINCREMENT,
    ActivityID INTEGER,
    Subactivity TEXT,
    Committeename TEXT,
    CommitteeDescription TEXT,
    Purpose TEXT,
    specialprogramme TEXT,
    LastUpdated DATETIME
);

CREATE TABLE C_Images (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    title TEXT,
    Bloblink TEXT,
    UploadedOn DATETIME,
    ImageCategory TEXT,
    ImageCategoryID INTEGER
);

CREATE TABLE C_MP3 (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Playlist INTEGER
);

CREATE TABLE C_MP4 (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    FileName TEXT,
    Bloblink TEXT,
    AddedOn DATETIME,
    Videolist INTEGER
);

CREATE TABLE C_State (
    StateID INTEGER PRIMARY KEY AUTOINCREMENT,
    StateName TEXT,
    CrBy TEXT
);

CREATE TABLE C_Subactivity (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ActivityId INTEGER,
    SubActivityName TEXT,
    Description TEXT,
    CreatedBy TEXT
);

CREATE TABLE CasteMaster (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    CasteName TEXT
);

CREATE TABLE DesignationMaster (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    DesignationName TEXT
);

CREATE TABLE Devotees_List (
    DevoteesID INTEGER PRIMARY KEY AUTOINCREMENT,
    LifeMembershipNo TEXT,
    Name TEXT,
    Address TEXT,
    PhoneNumber TEXT,
    Email TEXT,
    AadhaarNumber TEXT,
    PanNumber TEXT,
    AddedOn DATETIME,
    UpdatedOn DATETIME,
    IsDevotees BIT,
    IsPuduvattudars BIT,
    IsSevaSadhanaSubscribers BIT,
    Nakshatra TEXT,
    Gothra TEXT,
    SevaType TEXT,
    SevaDate TEXT,
    Rashi TEXT,
    Paksha TEXT,
    Tithi TEXT,
    Masa TEXT,
    Day TEXT,
    DayDate TEXT,
    Month TEXT,
    Year TEXT,
    FullDate TEXT
);

CREATE TABLE DevoteesMail (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ToVolunteer TEXT,
    FromUserID INTEGER,
    MailSubject TEXT,
    MailMessage TEXT,
    SentOn DATETIME,
    MailDocumentID INTEGER
);

CREATE TABLE DevoteesMailDocument (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    DocumentType TEXT,
    DocumentSize TEXT,
    DocumentName TEXT,
    DocumentUrl TEXT,
    UploadedOn DATETIME,
    UploadType TEXT,
    PdfByte TEXT
);

CREATE TABLE Donation (
    DonationId INTEGER PRIMARY KEY AUTOINCREMENT,
    Amount DECIMAL(18,2),
    DonationCategory TEXT,
    ServiceDonationId TEXT,
    Email TEXT,
    Mobile TEXT,
    Name TEXT,
    Aadhaar TEXT,
    PAN TEXT,
    CIN TEXT,
    Pincode TEXT,
    Address TEXT
);

CREATE TABLE DonationCatrgory (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    DonationCategoryName TEXT
);

CREATE TABLE DonationEntry (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    DonorName TEXT,
    DonationAmount TEXT,
    DonorAddress TEXT,
    DonationDate TEXT,
    DonationIdentity TEXT,
    IdentityNumber TEXT,
    DonationType TEXT,
    ModeOfReceipt TEXT,
    CreatedOn DATETIME
);

CREATE TABLE DynamicBlog (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    BlogTitle TEXT,
    BlogContent TEXT,
    Blogname TEXT,
    Bloblink TEXT,
    PdfByte TEXT,
    CreatedOn TEXT,
    DeletedOn TEXT
);

CREATE TABLE DynamicNotificationn (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT,
    BlobLink TEXT,
    AddedOn DATETIME,
    DeletedOn DATETIME,
    ArchivedOn DATETIME,
    IsActive BIT,
    IsDeleted BIT,
    IsArchived BIT
);

CREATE TABLE Feedback (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    Email TEXT,
    PhoneNumber TEXT,
    Address TEXT,
    Remarks TEXT,
    StartRating INTEGER,
    DateofFeedback DATETIME,
    IsActive BIT,
    IsDeleted BIT
);

CREATE TABLE GroupMembersDetail (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    GroupID TEXT,
    GroupName TEXT,
    MemberID TEXT,
    MemberName TEXT,
    PhoneNumber TEXT,
    Email TEXT,
    Address TEXT,
    Pincode TEXT,
    Designation TEXT,
    MemberImage TEXT,
    TotalMembers INTEGER,
    AddedOn DATETIME
);

CREATE TABLE ImageUploadCategory (
    ImageCategoryID INTEGER PRIMARY KEY AUTOINCREMENT,
    ImageCategoryName TEXT
);

CREATE TABLE KumbhaabhishekaDevotee (
    KumbhaabhishekaID INTEGER PRIMARY KEY AUTOINCREMENT,
    DevoteeName TEXT,
    FamilyKarthru TEXT,
    Email TEXT,
    MobileNumber TEXT,
    AadhaarNumber TEXT,
    PanNumber TEXT,
    Address TEXT,
    Gothra TEXT,
    NakshatraID INTEGER,
    NakshatraName TEXT,
    RashiID INTEGER,
    RashiName TEXT,
    SevaID INTEGER,
    SevaName TEXT,
    MasaID INTEGER,
    MasaName TEXT,
    PakshaID INTEGER,
    PakshaName TEXT,
    TithiID INTEGER,
    TithiName TEXT,
    PrasadaSentID INTEGER,
    PrasadaSentName TEXT,
    Sevaday TEXT,
    ReceiptNumber TEXT,
    Amount INTEGER,
    CreatedOn DATETIME,
    EditedOn DATETIME
);

CREATE TABLE Mail_Master (
    MailID INTEGER PRIMARY KEY AUTOINCREMENT,
    FromID TEXT,
    ToID TEXT,
    Subject TEXT,
    Message TEXT,
    Doclink TEXT,
    SentOn DATETIME,
    DeletedOn DATETIME,
    IsSent BIT,
    IsDeleted BIT
);

CREATE TABLE Masa (
    MasaID INTEGER PRIMARY KEY AUTOINCREMENT,
    MasaName TEXT,
    CreatedOn DATETIME
);

CREATE TABLE Month (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    MonthID TEXT,
    MonthName TEXT
);

CREATE TABLE MonthlyDonorsList (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    MonthName TEXT,
    BlobLink TEXT,
    CreatedOn DATETIME
);

CREATE TABLE Nakshatra (
    NakshtraID INTEGER PRIMARY KEY AUTOINCREMENT,
    NakshatraName TEXT,
    CreatedOn DATETIME
);

CREATE TABLE Notification (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    TitleName TEXT,
    Details TEXT,
    AddedOn DATETIME,
    IsActive BIT
);

CREATE TABLE OnlineDonation (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId INTEGER,
    UserName TEXT,
    Category TEXT,
    Ammount DECIMAL(18,2),
    TransactionId TEXT,
    TransactionStatus TEXT,
    IsPaid BIT,
    Dateofpayment DATETIME,
    Email TEXT,
    PhoneNumber TEXT,
    Aadhaar TEXT,
    PAN TEXT,
    CIN TEXT,
    Address TEXT,
    Pincode TEXT,
    BookingID TEXT,
    ServiceName TEXT,
    ServicerName TEXT,
    ServiceDuration TEXT,
    ServiceDate TEXT,
    TotaPeoples TEXT,
    PersonName TEXT,
    PersonGothra TEXT,
    PersonNakshathra TEXT,
    PersonRashi TEXT
);

CREATE TABLE Paksha (
    PakshaID INTEGER PRIMARY KEY AUTOINCREMENT,
    PakshaName TEXT,
    CreatedOn DATETIME
);

CREATE TABLE PdfDocDetail (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserName TEXT,
    Category TEXT,
    Ammount DECIMAL(18,2),
    TransactionId TEXT,
    TransactionStatus TEXT,
    IsPaid BIT,
    Dateofpayment DATETIME,
    Email TEXT,
    DocumentName TEXT,
    PDFName TEXT,
    PdfByte TEXT,
    BlobLink TEXT
);

CREATE TABLE PrasadaSent (
    PrasadaSentID INTEGER PRIMARY KEY AUTOINCREMENT,
    PrasadaSentName TEXT,
    CreatedOn DATETIME
);

CREATE TABLE Rashi (
    RashiID INTEGER PRIMARY KEY AUTOINCREMENT,
    RashiName TEXT,
    CreatedOn DATETIME
);

CREATE TABLE Seva (
    SevaID INTEGER PRIMARY KEY AUTOINCREMENT,
    SevaName TEXT,
    CreatedOn DATETIME
);

CREATE TABLE Tithi (
    TithiID INTEGER PRIMARY KEY AUTOINCREMENT,
    TithiName TEXT,
    CreatedOn DATETIME
);

CREATE TABLE TransactionTable (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    TransactionId TEXT,
    UserName TEXT,
    Amount TEXT,
    Hash TEXT,
    TransactionStatus TEXT,
    Date DATETIME
);

CREATE TABLE VolunteerMail (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ToVolunteer TEXT,
    FromUserID INTEGER,
    MailSubject TEXT,
    MailMessage TEXT,
    SentOn DATETIME,
    MailDocumentID INTEGER
);

CREATE TABLE VolunteerMailDocument (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    DocumentType TEXT,
    DocumentSize TEXT,
    DocumentName TEXT,
    DocumentUrl TEXT,
    UploadedOn DATETIME,
    UploadType TEXT,
    PdfByte TEXT
);

CREATE TABLE VolunteerRegistration (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    Email TEXT,
    PhoneNumber TEXT,
    WhatsappNumber TEXT,
    AadhaarNumber TEXT,
    Pan TEXT,
    Address TEXT,
    City TEXT,
    State TEXT,
    Country TEXT,
    StateID INTEGER,
    CountryID INTEGER,
    Pincode TEXT,
    Image TEXT,
    CreatedOn DATETIME
);

CREATE TABLE YearMaster (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Year TEXT,
    LastUpdated DATETIME
);
