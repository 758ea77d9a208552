-- CRMSYS database schema (SQL Server, T-SQL) with the seed rows the jobs need.
-- Read off the code: the SQL text of DAL/BLL/Web, the SqlParameter types and the Model classes.
-- The database is assumed to use a Chinese collation (Chinese_PRC_CI_AS): the code's own SQL uses plain '...' literals with Chinese text.
-- IDs are nvarchar(36) with DEFAULT (newid()) where the code inserts rows without an ID.
-- Flag columns hold '0'/'1' as the code writes them; columns the code reads with .ToString()=="0" are never bit.

-- ===================== System, accounts, permissions =====================

-- Users (login, staff accounts). frees/moneyState default '0': no default makes a user free or paid.
CREATE TABLE RENDATIX_User (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    userName nvarchar(50),
    userMM nvarchar(200),
    serviceID nvarchar(50),
    belongRole nvarchar(36),
    belongDeparment nvarchar(200),
    userXM nvarchar(50),
    phone nvarchar(50),
    Email nvarchar(100),
    address nvarchar(200),
    sex nvarchar(10),
    pos nvarchar(36),
    state int DEFAULT (1),
    Activation int DEFAULT (0),
    sort int DEFAULT (1),
    frees int DEFAULT (0),
    moneyState int DEFAULT (0),
    period int DEFAULT (0),
    moneyTime datetime,
    bindPhone nvarchar(200) DEFAULT (''),
    bindFlag nvarchar(50) DEFAULT ('5D25520E9E52B2EF'),
    timeStr datetime DEFAULT (getdate())
)
GO

-- Roles; permission = comma list of RENDATIX_Tree.functionList values. deleteYes '0' = built-in super admin.
CREATE TABLE RENDATIX_Role (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    roleName nvarchar(50),
    permission nvarchar(max),
    serviceID nvarchar(50),
    deleteYes nvarchar(1) DEFAULT ('1'),
    timestr datetime DEFAULT (getdate())
)
GO

-- Departments (model RENDATIX_M_Unit). parentID '0' = top.
CREATE TABLE RENDATIX_Unit (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    unitName nvarchar(100),
    unitMemon nvarchar(500),
    parentID nvarchar(36) DEFAULT ('0'),
    serviceID nvarchar(50)
)
GO

-- Per-tenant copy of the function tree. Registration copies RENDATIX_Tree_Fun rows with the same ID for every tenant: no primary key.
CREATE TABLE RENDATIX_Tree (
    ID nvarchar(36) NOT NULL,
    ValueStr nvarchar(100),
    TextShow nvarchar(100),
    navigateURL nvarchar(500),
    parentID nvarchar(36),
    functionList nvarchar(500),
    sorter int,
    serviceID nvarchar(50),
    frees nvarchar(1),
    money decimal(18,2) DEFAULT (0),
    icon nvarchar(200),
    v nvarchar(1)
)
GO

-- Master function tree. frees '0' = given to every new company, '1' = module to apply for (money = price); TorF '0' = switched off;
-- v '0' = offered in the role editor, v '1' = granted to every role.
CREATE TABLE RENDATIX_Tree_Fun (
    ID nvarchar(36) NOT NULL PRIMARY KEY,
    ValueStr nvarchar(100),
    TextShow nvarchar(100),
    navigateURL nvarchar(500),
    parentID nvarchar(36),
    functionList nvarchar(500),
    sorter int,
    frees nvarchar(1),
    money decimal(18,2) DEFAULT (0),
    icon nvarchar(200),
    v nvarchar(1),
    TorF nvarchar(1) DEFAULT ('1')
)
GO

-- Login/logout log (userID = login name).
CREATE TABLE RENDATIX_Log (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    userID nvarchar(50),
    doSomething nvarchar(200),
    ip nvarchar(50),
    serviceID nvarchar(50),
    MAC nvarchar(50),
    timeStr datetime DEFAULT (getdate())
)
GO

-- Operation log. Column order matters: Insertlog runs INSERT ... SELECT without a column list.
CREATE TABLE RENDATIX_Log_Tree (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    userID nvarchar(50),
    doSomething nvarchar(500),
    serviceID nvarchar(50),
    CompanyName nvarchar(100),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Homepage visits.
CREATE TABLE RENDATIX_IndiLog (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    LoginName nvarchar(50),
    IP nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Staff positions (dispatch map); UserID = RENDATIX_User.ID.
CREATE TABLE RENDATIX_Position (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    UserID nvarchar(36),
    Position nvarchar(200),
    TimeStr datetime DEFAULT (getdate()),
    IfLogin nvarchar(10) DEFAULT ('off'),
    Pic nvarchar(500),
    ServiceID nvarchar(50)
)
GO

-- Tips shown at random (GongGao.Caution).
CREATE TABLE RENDATIX_Caution (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    ContentStr nvarchar(1000),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Product history (Registration.czjl); the newest row is the current version.
CREATE TABLE RENDATIX_Upbringing (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Time datetime,
    Title nvarchar(200),
    Content nvarchar(max),
    MajorEvents nvarchar(50),
    FounderUser nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- ===================== Platform-wide tables =====================

-- Companies (tenants). sort = industry code; Balance and MessageNumber (SMS quota) start at 0.
CREATE TABLE RENDATIX_All_CompanyInformation (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Name nvarchar(100),
    Address nvarchar(200),
    Contacts nvarchar(50),
    DomainName nvarchar(100),
    Email nvarchar(100),
    phone nvarchar(50),
    Logo nvarchar(500),
    newLogo nvarchar(500),
    logoState bit DEFAULT (0),
    Balance decimal(18,2) DEFAULT (0),
    MessageNumber int DEFAULT (0),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate()),
    sort nvarchar(50),
    Position nvarchar(200),
    Area nvarchar(200),
    Signature nvarchar(500)
)
GO

-- Company recharge requests (money and Beizhu as the DAL binds them: Float and Text).
CREATE TABLE RENDATIX_All_CompanyInformation_Receivables (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    ApplicationTime datetime,
    money float,
    Beizhu nvarchar(max),
    Remarks nvarchar(500),
    State nvarchar(50),
    Payment nvarchar(50),
    Invoice nvarchar(50),
    Entry nvarchar(50),
    Approval nvarchar(50),
    approvalTime datetime,
    Type int,
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Money ledger (renewals '用户续费', recharges).
CREATE TABLE RENDATIX_All_business (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    type int,
    money float,
    memo nvarchar(max),
    state int,
    doSomething nvarchar(200),
    userID nvarchar(50),
    ServiceID nvarchar(50),
    fanchong nvarchar(50),
    timeStr datetime DEFAULT (getdate())
)
GO

-- Platform operators (approvers of recharges).
CREATE TABLE RENDATIX_All_Users (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    userName nvarchar(50),
    userXM nvarchar(50)
)
GO

-- Accounts created per registration (one row). State '0' = always UserNumber; MaximumUserValue = DESEncrypt of the count issued so far.
CREATE TABLE RENDATIX_All_FreeUserNumber (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    UserNumber int,
    TimeEnd datetime,
    ActivitiesNumber int,
    State nvarchar(10),
    MaximumUserValue nvarchar(200)
)
GO

-- Registration verification switch (one row). State = DESEncrypt("1"): register without verification; anything else: verify by e-mail or SMS code.
CREATE TABLE RENDATIX_All_RegistersValidation (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    State nvarchar(200)
)
GO

-- SMS quota purchases.
CREATE TABLE RENDATIX_All_SMSApplicationRecord (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    ServiceID nvarchar(50),
    ApplicationTime datetime,
    Remarks nvarchar(500),
    State nvarchar(10),
    Entry nvarchar(50),
    Number int,
    Money decimal(18,2),
    UnitPrice decimal(18,4),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Mail and SMS templates: Comprehensive = the appSettings value (VerificationEmail ...), Classification '0' SMS / '1' e-mail,
-- State '0' = in use, Name = mail subject, Content = text pieces joined by '|' (placeholders are whole pieces).
CREATE TABLE RENDATIX_All_TemplateManagement (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Name nvarchar(200),
    Content nvarchar(max),
    State nvarchar(10) DEFAULT ('0'),
    Classification nvarchar(10),
    Comprehensive nvarchar(100),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Vendor notices (Type '0', per industry sort; '00000' or empty = all) and FAQ entries (Type '1').
CREATE TABLE RENDATIX_All_Notice (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Type nvarchar(10),
    sort nvarchar(50),
    notice nvarchar(200),
    noticeContent nvarchar(max),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Problem types of support tickets to the vendor (ServiceManagement_Z.loadtype).
CREATE TABLE RENDATIX_All_ProblemClassification (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Name nvarchar(100),
    Sort int DEFAULT (0)
)
GO

-- Registration copy of company data (RENDATIX_D_Registration.Add/Update/Delete).
CREATE TABLE RENDATIX_Z_CompanyInformation (
    ID nvarchar(50) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Name nvarchar(50),
    Address nvarchar(50),
    Contacts nvarchar(50),
    DomainName nvarchar(50),
    Email nvarchar(50),
    Logo nvarchar(50),
    Balance nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate()),
    Phone nvarchar(50),
    Sort nvarchar(50),
    Recommended nvarchar(50),
    Webbrow nvarchar(50),
    WebVersion nvarchar(50)
)
GO

-- Regions (country / province / city / district); ParentID '0' = countries.
CREATE TABLE RENDATIX_Area (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Name nvarchar(100),
    ParentID nvarchar(36),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    Timestr datetime DEFAULT (getdate())
)
GO

-- ===================== Data dictionaries =====================
-- One shape: Belong '0' = default entry for every company, '1' = a company's own entry (ServerID = its service id).
-- Paixu orders CustomerCreditDegree, CustomerLevel, ClientBase and CustomerPriority (desc).
-- Company industries (the registration page's list; the vendor's server answers CompanyInformation.gshy from it)
CREATE TABLE RENDATIX_All_Dic_Industry (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Name nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_CallType (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_ChanceToGrade (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_ChancesOf (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_ClientBase (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_ComPosition (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_CustomerCreditDegree (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_CustomerLevel (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_CustomerPriority (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_CustomerStatus (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_OpportunityType (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_Position (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_ProductCategories (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_SalesStage (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

CREATE TABLE RENDATIX_All_Dic_UnitOfProduct (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Familiar nvarchar(100),
    Belong nvarchar(10) DEFAULT ('0'),
    ServerID nvarchar(50),
    Paixu int DEFAULT (0),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- ===================== Customers, contacts, sales =====================

-- Customers (RENDATIX_M_Management). KeHuSuoShu '0' = own customer, '1' = public pool; TrueorFalse '0' = live.
-- Column order matters: cloud backup copies these columns by position into RENDATIX_B_KeHuXinXi.
CREATE TABLE RENDATIX_KeHuXinXi (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    KeHuBianHao nvarchar(50),
    KeHuDengJi nvarchar(50),
    KeHuLaiYuan nvarchar(50),
    KeHuMingCheng nvarchar(200),
    KeHuDiZhi nvarchar(500),
    KeHuQuYu nvarchar(200),
    KeHuJingLi nvarchar(50),
    KeHuYouXianJi nvarchar(50),
    DianHuaLeiXing nvarchar(50),
    DianHuaHaoMa nvarchar(200),
    ChuanZhen nvarchar(50),
    YouBian nvarchar(20),
    QQ nvarchar(50),
    MSN nvarchar(100),
    YouXiang nvarchar(100),
    ZhuangTai nvarchar(50),
    KeHuXinYuDu nvarchar(50),
    GongXiangRenYuan nvarchar(1000) DEFAULT (''),
    ChuangJianRen nvarchar(50),
    KeHuSuoShu nvarchar(10) DEFAULT ('0'),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate()),
    Contact nvarchar(50),
    TrueorFalse nvarchar(10) DEFAULT ('0'),
    Sex nvarchar(10),
    Beizhu nvarchar(1000)
)
GO

-- Customer contacts (RENDATIX_M_Contact); KeHuBianHao = the customer's ID; TiemStr is the real spelling.
CREATE TABLE RENDATIX_KHLianXiRen (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    LianXiRenBianHao nvarchar(50),
    LianXiRenMingCheng nvarchar(50),
    YingWenMingCheng nvarchar(50),
    ZhuangTai nvarchar(50),
    XingBie nvarchar(10),
    ZhiWei nvarchar(50),
    JueCeDengJi nvarchar(50),
    HunFou nvarchar(10),
    DianHuaLeiXing nvarchar(50),
    DianHuaHaoMa nvarchar(50),
    ChuShengRiQi datetime,
    ChuanZhen nvarchar(50),
    QQ nvarchar(50),
    MSN nvarchar(100),
    YouXiang nvarchar(100),
    AiHao nvarchar(200),
    BeiZhu nvarchar(1000),
    KeHuBianHao nvarchar(50),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TiemStr datetime DEFAULT (getdate())
)
GO

-- Customer communication records (RENDATIX_M_CommunicationRecord).
CREATE TABLE RENDATIX_ZDKeHuJiLu (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    ShiJian datetime,
    DiDian nvarchar(200),
    GaiYao nvarchar(500),
    XiangXiXinXi nvarchar(max),
    BeiZhu nvarchar(1000),
    KeHuBianHao nvarchar(50),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Requests to take a public-pool customer (RENDATIX_M_GhApply); CustomID = RENDATIX_KeHuXinXi.ID.
CREATE TABLE RENDATIX_GhApply (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    CustomID nvarchar(36),
    Applicant nvarchar(50),
    ApplicationReason nvarchar(1000),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Sales opportunities (RENDATIX_M_SalesOpportunities). JiHuiZhuangTai NULL = not assigned yet.
CREATE TABLE RENDATIX_XiaoShouJiHui (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    JiHuiBianHao nvarchar(50),
    JiHuiLeiXing nvarchar(50),
    XiaoShouRenYuan nvarchar(50),
    KeHuMingCheng nvarchar(200),
    KeHuID nvarchar(36),
    JiHuiDengJi nvarchar(50),
    JiHuiJieDuan nvarchar(50),
    JiHuiZhuangTai nvarchar(50),
    JiHuiLaiYuan nvarchar(50),
    LianXiRen nvarchar(50),
    LianXiDianHua nvarchar(50),
    ChuangJianRen nvarchar(50),
    ChuangJianRiQi datetime,
    JiHuiMiaoShu nvarchar(1000),
    ChengGongLv int,
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate()),
    ZhiPaiRen nvarchar(50),
    ZhuangTai nvarchar(50),
    ZhuangTaiJiHua nvarchar(500),
    Remarks nvarchar(1000),
    Updatetime datetime,
    Expectedamount decimal(18,2) DEFAULT (0)
)
GO

-- Requests to take over a sales opportunity (RENDATIX_M_SalesApplication); SalesID = RENDATIX_XiaoShouJiHui.ID.
CREATE TABLE RENDATIX_SalesApplication (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    SalesID nvarchar(36),
    Applicant nvarchar(50),
    ApplicationReason nvarchar(1000),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Development plans (RENDATIX_M_DevelopmentPlan).
CREATE TABLE RENDATIX_ZDKaiFaJiHua (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    JiHuaNeiRong nvarchar(1000),
    JiHuaShiJian datetime,
    JiHuaName nvarchar(50),
    JiHuiBianHao nvarchar(50),
    JiHuaZhuangTai nvarchar(50),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- ===================== Orders, contracts, products =====================

-- Orders. state: 0 待审 (default: never inserted), 1..5 as the DAL's CASE labels; money columns are decimal.
CREATE TABLE RENDATIX_Order (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    orderID nvarchar(50),
    clientID nvarchar(36),
    relationPersonID nvarchar(36),
    ContactTelephone nvarchar(50),
    ContractCategory nvarchar(50),
    Invoice nvarchar(50),
    Annex nvarchar(500),
    Remarks nvarchar(1000),
    orderDate datetime,
    preOrderDate datetime,
    state int DEFAULT (0),
    inOperationDate datetime,
    priceReferenceID nvarchar(36),
    outGoodsDate datetime,
    outGoodsMethod nvarchar(50),
    receiverPhone nvarchar(50),
    carriageMoiney decimal(18,2),
    payMethod nvarchar(50),
    payCondition nvarchar(200),
    billType nvarchar(50),
    commisionMoney decimal(18,2),
    totalMoney decimal(18,2) DEFAULT (0),
    actualMoney decimal(18,2) DEFAULT (0),
    saleMan nvarchar(50),
    generatePerson nvarchar(50),
    serviceID nvarchar(50),
    chanceID nvarchar(36),
    Confirmation nvarchar(10) DEFAULT ('0'),
    ConfirmationUser nvarchar(50),
    Noremarks nvarchar(500),
    timeStr datetime DEFAULT (getdate()),
    TimeStrHT datetime,
    ContractCategoryHT nvarchar(50),
    InvoiceHT nvarchar(50),
    payMethodHT nvarchar(50),
    RemarksHT nvarchar(50),
    ApplyHT nvarchar(50),
    Applicant nvarchar(50),
    ApprovalHT nvarchar(50),
    Approval nvarchar(50)
)
GO

-- Order lines; TiemStr is the real spelling.
CREATE TABLE RENDATIX_Order_ProductList (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    orderID nvarchar(36),
    productID nvarchar(36),
    ProductsName nvarchar(100),
    actualPrice decimal(18,2),
    saleCount decimal(18,2),
    AllMoney decimal(18,2),
    TiemStr datetime DEFAULT (getdate())
)
GO

-- Collection plans and received money (RENDATIX_M_CollectionPlan); parentID = RENDATIX_Order.ID or RENDATIX_Contract.ID.
-- State '0' pending, '1' confirmed, '2' rejected.
CREATE TABLE RENDATIX_Contract_Receivables (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    parentID nvarchar(36),
    dueDates datetime,
    receivedAmount decimal(18,2),
    Percentage nvarchar(50),
    neirong nvarchar(500),
    Beizhu nvarchar(500),
    State nvarchar(10) DEFAULT ('0'),
    Payment nvarchar(50),
    Invoice nvarchar(50),
    Entry nvarchar(50),
    Approval nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Contracts (RENDATIX_M_Contract); customerName holds the customer's ID.
CREATE TABLE RENDATIX_Contract (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    contractNO nvarchar(50),
    contractName nvarchar(200),
    customerName nvarchar(36),
    salesMan nvarchar(50),
    signingDate datetime,
    signingStaff nvarchar(50),
    State nvarchar(50),
    CheckState nvarchar(50),
    AmountMoney decimal(18,2),
    ReceMoney decimal(18,2),
    Contacts nvarchar(50),
    ContactTelephone nvarchar(50),
    ContactEmail nvarchar(100),
    ContactAddress nvarchar(200),
    Remarks nvarchar(1000),
    PayType nvarchar(50),
    Attachments nvarchar(500),
    FaPiao bit DEFAULT (0),
    DdId nvarchar(36),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Products (price/lprice as the DAL binds them: Float). state '0' = normal.
CREATE TABLE RENDATIX_Product (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    productName nvarchar(50),
    standard nvarchar(30),
    belongto nvarchar(36),
    productType nvarchar(10),
    unit nvarchar(36),
    price float DEFAULT (0),
    lprice float DEFAULT (0),
    priceUnit nvarchar(50),
    state nvarchar(1) DEFAULT ('0'),
    memo nvarchar(50),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Price lists; state is a real bit (SqlDbType.Bit; compared with 'True' and 1).
CREATE TABLE RENDATIX_PriceReference (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    priceName nvarchar(50),
    priceType nvarchar(20),
    state bit DEFAULT (0),
    memon nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Price list lines (RENDATIX_M_PriceDataProductList).
CREATE TABLE RENDATIX_PriceReference_ProductList (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    parentID nvarchar(36),
    ProductID nvarchar(36),
    price decimal(18,2) DEFAULT (0)
)
GO

-- ===================== Office: tasks, SMS, phone book, attendance, notices, logs =====================

-- Tasks. State packs a per-user status string; Respond is read through Cast(Respond as varchar(8000)).
CREATE TABLE RENDATIX_Mission (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Sender nvarchar(50),
    Receiver nvarchar(4000),
    ReceiverName nvarchar(4000),
    TimeStr datetime DEFAULT (getdate()),
    ContentStr nvarchar(500),
    State nvarchar(4000),
    Respond nvarchar(max),
    HasReceive nvarchar(4000),
    HasReceiveName nvarchar(4000),
    EndTime datetime,
    ServiceID nvarchar(50)
)
GO

-- SMS sent (State '0' sent, '1' failed; UserLiset is the real spelling).
CREATE TABLE RENDATIX_SMSRecord (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    UserLiset nvarchar(max),
    PhoneList nvarchar(max),
    Content nvarchar(1000),
    Despatcher nvarchar(50),
    State nvarchar(10),
    Number int,
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Phone book (RENDATIX_M_PhoneBook). State '0' private, '1' shared; FromUser is written by user.ImportAll.
CREATE TABLE RENDATIX_PhoneBook (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Name nvarchar(50),
    Sex nvarchar(10),
    Department nvarchar(200),
    Phone nvarchar(50),
    Email nvarchar(100),
    Remarks nvarchar(500),
    State nvarchar(10),
    FounderUser nvarchar(50),
    FromUser nvarchar(50),
    serviceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Attendance rules, one row per company (read by ServiceID). KaoQinShiJian1..4 are 'HH:mm:ss' text.
CREATE TABLE RENDATIX_KaoQinSheZhi (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    KaoQinCiShu nvarchar(10),
    KaoQinShiJian1 nvarchar(20),
    KaoQinShiJian2 nvarchar(20),
    KaoQinShiJian3 nvarchar(20),
    KaoQinShiJian4 nvarchar(20),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate()),
    Setting int DEFAULT (2)
)
GO

-- Attendance clock-ins; YongHuID = userName.
CREATE TABLE RENDATIX_KaoQinXiangXi (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    DKShiJian1 datetime,
    DKDiDian1 nvarchar(200),
    DKShiJian2 datetime,
    DKDiDian2 nvarchar(200),
    DKShiJian3 datetime,
    DKDiDian3 nvarchar(200),
    DKShiJian4 datetime,
    DKDiDian4 nvarchar(200),
    YongHuID nvarchar(50),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Company announcements (RENDATIX_M_GongGaoGuanLi); State 1 = shown.
CREATE TABLE RENDATIX_GongGaoGuanLi (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    LeiXing nvarchar(50),
    Title nvarchar(200),
    ContentStr nvarchar(max),
    Attachment nvarchar(500),
    State int DEFAULT (1),
    AddUser nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Work log (RENDATIX_M_WorkingLog).
CREATE TABLE RENDATIX_WorkingLog (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Title nvarchar(200),
    StartTime datetime,
    EndTime datetime,
    Content nvarchar(max),
    FounderUser nvarchar(50),
    serviceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Module purchase requests (RENDATIX_M_FunctionApplication); ModularID = RENDATIX_Tree_Fun.ID.
CREATE TABLE RENDATIX_FunctionApplication (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    ModularID nvarchar(500),
    Money decimal(18,2),
    UnitPrice decimal(18,2),
    Long int,
    Entry nvarchar(50),
    Beizhu nvarchar(500),
    ApplicationTime datetime,
    Approval nvarchar(50),
    Remarks nvarchar(500),
    ApprovalTime datetime,
    State nvarchar(10),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Service requests (RENDATIX_M_Services); KeHuMingCheng receives the customer's ID from the form.
CREATE TABLE RENDATIX_Services (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    FuWuBianHao nvarchar(50),
    GaiYao nvarchar(500),
    FuWuQingQiu nvarchar(500),
    FuWuLeiXing nvarchar(50),
    WenTiLeiXing nvarchar(50),
    JinJiChengDu nvarchar(50),
    QingQiuRiQi datetime DEFAULT (getdate()),
    WenTiLaiYuan nvarchar(50),
    KeHuMingCheng nvarchar(200),
    LianXiRen nvarchar(50),
    LianXiDianHua nvarchar(50),
    LianXiYouXiang nvarchar(100),
    LianXiDiZhi nvarchar(200),
    ShouLiRen nvarchar(50),
    ChuLiZhuangTai nvarchar(50),
    WenTiMiaoShu nvarchar(max),
    ChanPinLieBiao nvarchar(1000),
    YuanGongLieBiao nvarchar(1000),
    JieJueFanAn nvarchar(max),
    ChuLiJieGuo nvarchar(max),
    Manyidu nvarchar(50),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- Support tickets to the vendor (RENDATIX_M_Services_Z); Classificationid = RENDATIX_All_ProblemClassification.ID.
CREATE TABLE RENDATIX_Services_Z (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    Theme nvarchar(200),
    Description nvarchar(max),
    Result nvarchar(max),
    TimeEnd datetime,
    State nvarchar(10),
    ContactInformation nvarchar(100),
    Classificationid nvarchar(36),
    Adduser nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO

-- ===================== Cloud backup =====================

-- Backed-up customers. Column order matters (INSERT ... SELECT without a column list and SqlBulkCopy by position):
-- the customer columns up to Contact, then TrueorFalse, ApplyNum, Sex, Beizhu, BID, LogID. No primary key: a customer is copied again on every backup.
-- KeHuDiZhi and DianHuaHaoMa hold CusEncrypt hex text, hence nvarchar(max).
CREATE TABLE RENDATIX_B_KeHuXinXi (
    ID nvarchar(36),
    KeHuBianHao nvarchar(50),
    KeHuDengJi nvarchar(50),
    KeHuLaiYuan nvarchar(50),
    KeHuMingCheng nvarchar(200),
    KeHuDiZhi nvarchar(max),
    KeHuQuYu nvarchar(200),
    KeHuJingLi nvarchar(50),
    KeHuYouXianJi nvarchar(50),
    DianHuaLeiXing nvarchar(50),
    DianHuaHaoMa nvarchar(max),
    ChuanZhen nvarchar(50),
    YouBian nvarchar(20),
    QQ nvarchar(50),
    MSN nvarchar(100),
    YouXiang nvarchar(100),
    ZhuangTai nvarchar(50),
    KeHuXinYuDu nvarchar(50),
    GongXiangRenYuan nvarchar(1000),
    ChuangJianRen nvarchar(50),
    KeHuSuoShu nvarchar(200),
    GongSiID nvarchar(50),
    ServiceID nvarchar(50),
    TimeStr datetime,
    Contact nvarchar(50),
    TrueorFalse nvarchar(10),
    ApplyNum nvarchar(10),
    Sex nvarchar(10),
    Beizhu nvarchar(1000),
    BID nvarchar(200),
    LogID nvarchar(36)
)
GO

-- Backup accounts (RENDATIX_M_Clound); BCount is read with Convert.ToInt32, so it starts at 0.
CREATE TABLE RENDATIX_B_Lg (
    ID nvarchar(36) NOT NULL DEFAULT (newid()) PRIMARY KEY,
    UID nvarchar(50),
    BID nvarchar(200),
    BMM nvarchar(200),
    flag nvarchar(10) DEFAULT ('0'),
    Last datetime,
    BCount int DEFAULT (0)
)
GO

-- Backup runs (ID given by the code).
CREATE TABLE RENDATIX_B_Log (
    ID nvarchar(36) NOT NULL PRIMARY KEY,
    BID nvarchar(200),
    Number int,
    InternetAddress nvarchar(50),
    TimeStr datetime DEFAULT (getdate())
)
GO
-- ===================== Seed rows =====================

-- Message templates. Comprehensive = the appSettings value that names the template (Web.config):
--   VerificationEmail=T1001 EmailSuccessful=T1002 VerificationPhone=T0001 PhoneSuccessful=T0002 VerificationGetpwd=T0003 VerificationBindingphone=T0004
-- Placeholders (whole '|' pieces): Name, TimeEnd (hours), LianJie (link), TimeStr, serviceID, YongHuMingCheng, YongHuMiMa, YanZhengMa.
INSERT INTO RENDATIX_All_TemplateManagement (ID,Name,Content,State,Classification,Comprehensive,TimeStr) VALUES ('T1001','CRMSYS注册验证','尊敬的|Name|：<br/>感谢您注册CRMSYS。请在|TimeEnd|小时内点击下面的链接完成注册：<br/><a href="|LianJie|">|LianJie|</a>','0','1','T1001','2014-08-01 00:00:00')
GO
INSERT INTO RENDATIX_All_TemplateManagement (ID,Name,Content,State,Classification,Comprehensive,TimeStr) VALUES ('T1002','CRMSYS注册成功','尊敬的|Name|：<br/>贵公司已于|TimeStr|成功注册CRMSYS，服务编号：|serviceID|。<br/>管理员账号：|YongHuMingCheng|，密码：|YongHuMiMa|。','0','1','T1002','2014-08-01 00:00:01')
GO
INSERT INTO RENDATIX_All_TemplateManagement (ID,Name,Content,State,Classification,Comprehensive,TimeStr) VALUES ('T0001','注册验证码','您的CRMSYS注册验证码是|YanZhengMa|，请勿告诉他人。','0','0','T0001','2014-08-01 00:00:02')
GO
INSERT INTO RENDATIX_All_TemplateManagement (ID,Name,Content,State,Classification,Comprehensive,TimeStr) VALUES ('T0002','注册成功通知','|Name|已于|TimeStr|成功注册CRMSYS，服务编号|serviceID|，管理员账号|YongHuMingCheng|，密码|YongHuMiMa|。','0','0','T0002','2014-08-01 00:00:03')
GO
INSERT INTO RENDATIX_All_TemplateManagement (ID,Name,Content,State,Classification,Comprehensive,TimeStr) VALUES ('T0003','找回密码验证码','您正在找回CRMSYS密码，验证码是|YanZhengMa|，请勿告诉他人。','0','0','T0003','2014-08-01 00:00:04')
GO
INSERT INTO RENDATIX_All_TemplateManagement (ID,Name,Content,State,Classification,Comprehensive,TimeStr) VALUES ('T0004','绑定手机验证码','您正在为CRMSYS账号绑定手机，验证码是|YanZhengMa|，请勿告诉他人。','0','0','T0004','2014-08-01 00:00:05')
GO

-- Registration verification switch: State = DESEncrypt("0") with the project's key (verify by e-mail link or SMS code);
-- DESEncrypt("1") = 475C25F9F20E7A33 would register without verification.
INSERT INTO RENDATIX_All_RegistersValidation (ID,State) VALUES ('RV0001','9E97E890D023ED7B')
GO

-- Accounts created per registration: State '0' = always UserNumber (the first is the company's administrator);
-- MaximumUserValue = DESEncrypt("100") (registration adds the accounts it issues).
INSERT INTO RENDATIX_All_FreeUserNumber (ID,UserNumber,TimeEnd,ActivitiesNumber,State,MaximumUserValue) VALUES ('FU0001',3,'2014-12-31 00:00:00',5,'0','4F093B73AFC6F3BC')
GO

-- Default function tree (menu and permissions). ID = ValueStr = functionList; top rows have parentID '0'.
-- frees '1' rows are modules a company applies for (FunctionApplication), priced in money.
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0100','M0100','客户管理','','0','M0100',1,'0',0,'icon-kehu','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0101','M0101','客户信息','/CustomerInformation/CustomerManagement/CustomerManagement.htm','M0100','M0101',101,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0102','M0102','公海客户','/CustomerInformation/PublicManagement/PublicManagement.htm','M0100','M0102',102,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0103','M0103','联系人','/CustomerInformation/Contact/Contact.htm','M0100','M0103',103,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0104','M0104','沟通记录','/CustomerInformation/CustomerCommunicationRecord/CustomerCommunicationRecord.htm','M0100','M0104',104,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0200','M0200','销售管理','','0','M0200',2,'0',0,'icon-xiaoshou','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0201','M0201','销售机会','/SalesManagement/sellChance/sellChance.htm','M0200','M0201',201,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0202','M0202','机会申请','/SalesManagement/sellChance/ChanceApply.htm','M0200','M0202',202,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0203','M0203','开发计划','/Development_plan/DevelopmentPlan.htm','M0200','M0203',203,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0300','M0300','合同订单','','0','M0300',3,'0',0,'icon-hetong','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0301','M0301','订单管理','/Order/Order.htm','M0300','M0301',301,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0302','M0302','订单审核','/Order/OrderCheck.htm','M0300','M0302',302,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0303','M0303','收款审核','/Order/OrderReceivables.htm','M0300','M0303',303,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0304','M0304','合同管理','/Contract/ContractManagement/ContractManagement.htm','M0300','M0304',304,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0305','M0305','收款计划','/Contract/CollectionPlan/CollectionPlan.htm','M0300','M0305',305,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0306','M0306','合同统计','/Reports/Contract.htm','M0300','M0306',306,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0400','M0400','服务管理','','0','M0400',4,'0',0,'icon-fuwu','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0401','M0401','服务创建','/ServiceManagement/ServiceCreation/ServiceCreation.htm','M0400','M0401',401,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0402','M0402','服务处理','/ServiceManagement/ServiceProcessing/ServiceProcessing.htm','M0400','M0402',402,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0403','M0403','服务反馈','/ServiceManagement/ServiceFeedback/ServiceFeedback.htm','M0400','M0403',403,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0404','M0404','服务归档','/ServiceManagement/ServiceArchive/ServiceArchive.htm','M0400','M0404',404,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0500','M0500','办公中心','','0','M0500',5,'0',0,'icon-bangong','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0501','M0501','通讯录','/IndividualCenter/PhoneBook.htm','M0500','M0501',501,'0',0,'','1','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0502','M0502','工作日志','/IndividualCenter/WorkingLog.htm','M0500','M0502',502,'0',0,'','1','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0503','M0503','短信群发','/MessageSMS/SendSMS.htm','M0500','M0503',503,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0504','M0504','问题反馈','/ServiceManagement_Z/ServiceManagement.htm','M0500','M0504',504,'0',0,'','1','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0600','M0600','系统管理','','0','M0600',6,'0',0,'icon-xitong','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0601','M0601','公司信息','/system/SetInfo.htm','M0600','M0601',601,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0602','M0602','部门管理','/system/Unit.htm','M0600','M0602',602,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0603','M0603','用户管理','/system/User.htm','M0600','M0603',603,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0604','M0604','角色权限','/system/Role.htm','M0600','M0604',604,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0605','M0605','数据字典','/system/DataDic.htm','M0600','M0605',605,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0606','M0606','考勤管理','/system/Kaoqin.htm','M0600','M0606',606,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0607','M0607','公司公告','/system/GongGao.htm','M0600','M0607',607,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0608','M0608','操作日志','/system/Loglog.htm','M0600','M0608',608,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0609','M0609','功能申请','/system/FunctionApplication.htm','M0600','M0609',609,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0610','M0610','续费记录','/system/UserMoney.htm','M0600','M0610',610,'0',0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0611','M0611','人员调度','/system/DiaoDu.htm','M0600','M0611',611,'1',100.0,'','0','1')
GO
INSERT INTO RENDATIX_Tree_Fun (ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v,TorF) VALUES ('M0612','M0612','云备份','/system/Clound.htm','M0600','M0612',612,'1',200.0,'','0','1')
GO

-- Default drop-down values (Belong '0': offered to every company next to its own entries).
INSERT INTO RENDATIX_All_Dic_Industry (ID,Name,Belong) VALUES ('Industry-01','软件和信息技术','0')
GO
INSERT INTO RENDATIX_All_Dic_Industry (ID,Name,Belong) VALUES ('Industry-02','制造业','0')
GO
INSERT INTO RENDATIX_All_Dic_Industry (ID,Name,Belong) VALUES ('Industry-03','批发和零售','0')
GO
INSERT INTO RENDATIX_All_Dic_Industry (ID,Name,Belong) VALUES ('Industry-04','金融','0')
GO
INSERT INTO RENDATIX_All_Dic_Industry (ID,Name,Belong) VALUES ('Industry-05','教育','0')
GO
INSERT INTO RENDATIX_All_Dic_Industry (ID,Name,Belong) VALUES ('Industry-06','其他','0')
GO
INSERT INTO RENDATIX_All_Dic_CallType (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CallType-01','手机','0',4,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_CallType (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CallType-02','固定电话','0',3,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_CallType (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CallType-03','传真','0',2,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_CallType (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CallType-04','其他','0',1,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_ChanceToGrade (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChanceToGrade-01','高','0',3,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_ChanceToGrade (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChanceToGrade-02','中','0',2,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_ChanceToGrade (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChanceToGrade-03','低','0',1,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_ChancesOf (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChancesOf-01','电话咨询','0',5,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_ChancesOf (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChancesOf-02','网络推广','0',4,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_ChancesOf (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChancesOf-03','客户介绍','0',3,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_ChancesOf (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChancesOf-04','展会','0',2,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_ChancesOf (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ChancesOf-05','其他','0',1,'2014-01-01 00:00:05')
GO
INSERT INTO RENDATIX_All_Dic_ClientBase (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ClientBase-01','电话营销','0',5,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_ClientBase (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ClientBase-02','网络推广','0',4,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_ClientBase (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ClientBase-03','客户介绍','0',3,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_ClientBase (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ClientBase-04','展会','0',2,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_ClientBase (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ClientBase-05','其他','0',1,'2014-01-01 00:00:05')
GO
INSERT INTO RENDATIX_All_Dic_ComPosition (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ComPosition-01','总经理','0',5,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_ComPosition (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ComPosition-02','部门经理','0',4,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_ComPosition (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ComPosition-03','销售主管','0',3,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_ComPosition (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ComPosition-04','销售代表','0',2,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_ComPosition (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ComPosition-05','客服专员','0',1,'2014-01-01 00:00:05')
GO
INSERT INTO RENDATIX_All_Dic_CustomerCreditDegree (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerCreditDegree-01','优','0',4,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_CustomerCreditDegree (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerCreditDegree-02','良','0',3,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_CustomerCreditDegree (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerCreditDegree-03','中','0',2,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_CustomerCreditDegree (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerCreditDegree-04','差','0',1,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_CustomerLevel (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerLevel-01','重要客户','0',3,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_CustomerLevel (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerLevel-02','普通客户','0',2,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_CustomerLevel (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerLevel-03','一般客户','0',1,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_CustomerPriority (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerPriority-01','高','0',3,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_CustomerPriority (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerPriority-02','中','0',2,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_CustomerPriority (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerPriority-03','低','0',1,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_CustomerStatus (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerStatus-01','潜在客户','0',4,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_CustomerStatus (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerStatus-02','意向客户','0',3,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_CustomerStatus (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerStatus-03','成交客户','0',2,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_CustomerStatus (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('CustomerStatus-04','流失客户','0',1,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_OpportunityType (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('OpportunityType-01','新客户开发','0',3,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_OpportunityType (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('OpportunityType-02','老客户续单','0',2,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_OpportunityType (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('OpportunityType-03','产品升级','0',1,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_Position (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('Position-01','董事长','0',5,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_Position (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('Position-02','总经理','0',4,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_Position (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('Position-03','经理','0',3,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_Position (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('Position-04','主管','0',2,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_Position (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('Position-05','职员','0',1,'2014-01-01 00:00:05')
GO
INSERT INTO RENDATIX_All_Dic_ProductCategories (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ProductCategories-01','硬件','0',3,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_ProductCategories (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ProductCategories-02','软件','0',2,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_ProductCategories (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('ProductCategories-03','服务','0',1,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_SalesStage (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('SalesStage-01','初步接触','0',5,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_SalesStage (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('SalesStage-02','需求分析','0',4,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_SalesStage (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('SalesStage-03','方案报价','0',3,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_SalesStage (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('SalesStage-04','商务谈判','0',2,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_SalesStage (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('SalesStage-05','签约成交','0',1,'2014-01-01 00:00:05')
GO
INSERT INTO RENDATIX_All_Dic_UnitOfProduct (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('UnitOfProduct-01','个','0',5,'2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Dic_UnitOfProduct (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('UnitOfProduct-02','台','0',4,'2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_All_Dic_UnitOfProduct (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('UnitOfProduct-03','套','0',3,'2014-01-01 00:00:03')
GO
INSERT INTO RENDATIX_All_Dic_UnitOfProduct (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('UnitOfProduct-04','件','0',2,'2014-01-01 00:00:04')
GO
INSERT INTO RENDATIX_All_Dic_UnitOfProduct (ID,Familiar,Belong,Paixu,TimeStr) VALUES ('UnitOfProduct-05','年','0',1,'2014-01-01 00:00:05')
GO

-- Product history (Registration.czjl); Title carries the version, the newest row is the current one.
INSERT INTO RENDATIX_Upbringing (ID,Time,Title,Content,MajorEvents,FounderUser,TimeStr) VALUES ('UP0001','2013-06-01 00:00:00','V1.0','CRMSYS发布：客户管理、销售机会、合同订单、系统管理。','1','admin','2013-06-01 00:00:00')
GO
INSERT INTO RENDATIX_Upbringing (ID,Time,Title,Content,MajorEvents,FounderUser,TimeStr) VALUES ('UP0002','2014-01-15 00:00:00','V1.1','新增公海客户、开发计划、收款计划与合同统计。','0','admin','2014-01-15 00:00:00')
GO
INSERT INTO RENDATIX_Upbringing (ID,Time,Title,Content,MajorEvents,FounderUser,TimeStr) VALUES ('UP0003','2014-08-21 00:00:00','V1.2','新增在线注册、手机绑定、云备份与人员调度。','1','admin','2014-08-21 00:00:00')
GO

-- Tips (GongGao.Caution picks one at random).
INSERT INTO RENDATIX_Caution (ID,ContentStr,TimeStr) VALUES ('CT0001','及时记录与客户的每一次沟通，便于跟进。','2014-01-01 00:00:01')
GO
INSERT INTO RENDATIX_Caution (ID,ContentStr,TimeStr) VALUES ('CT0002','公海客户可以申请领取，由管理员审核指派。','2014-01-01 00:00:02')
GO
INSERT INTO RENDATIX_Caution (ID,ContentStr,TimeStr) VALUES ('CT0003','定期使用云备份保存您的客户资料。','2014-01-01 00:00:03')
GO

-- Vendor notices (SetInfo.LoadNotice, Type '0') and FAQ entries (SetInfo.Commonproblem, Type '1').
INSERT INTO RENDATIX_All_Notice (ID,Type,sort,notice,noticeContent,TimeStr) VALUES ('NT0001','0','00000','CRMSYS V1.2 已发布','新增在线注册、手机绑定、云备份与人员调度。','2014-08-21 00:00:00')
GO
INSERT INTO RENDATIX_All_Notice (ID,Type,sort,notice,noticeContent,TimeStr) VALUES ('FAQ0001','1','','如何找回密码？','在登录页点击“忘记密码”，通过邮箱或绑定的手机验证后重新设置密码。','2014-08-01 00:00:01')
GO
INSERT INTO RENDATIX_All_Notice (ID,Type,sort,notice,noticeContent,TimeStr) VALUES ('FAQ0002','1','','如何备份客户资料？','在系统管理的云备份中生成备份账号，选择时间段后点击备份。','2014-08-01 00:00:02')
GO

-- Problem types of support tickets (ServiceManagement_Z.loadtype).
INSERT INTO RENDATIX_All_ProblemClassification (ID,Name,Sort) VALUES ('PC01','使用咨询',1)
GO
INSERT INTO RENDATIX_All_ProblemClassification (ID,Name,Sort) VALUES ('PC02','功能建议',2)
GO
INSERT INTO RENDATIX_All_ProblemClassification (ID,Name,Sort) VALUES ('PC03','系统故障',3)
GO
INSERT INTO RENDATIX_All_ProblemClassification (ID,Name,Sort) VALUES ('PC04','其他',4)
GO

-- Regions: countries (ParentID '0'), provinces, cities, districts.
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('100000','中国','0','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('110000','北京市','100000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('310000','上海市','100000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('410000','河南省','100000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('440000','广东省','100000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('110100','北京市','110000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('310100','上海市','310000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('410100','郑州市','410000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('410300','洛阳市','410000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('440100','广州市','440000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('440300','深圳市','440000','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('110101','东城区','110100','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('110108','海淀区','110100','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('310101','黄浦区','310100','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('310115','浦东新区','310100','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('410105','金水区','410100','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('410102','中原区','410100','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('410302','老城区','410300','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('440106','天河区','440100','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Area (ID,Name,ParentID,Timestr) VALUES ('440304','福田区','440300','2014-01-01 00:00:00')
GO

-- Price list and products the order pickers read (Order.pricereference/product/loadproduct); no page writes them.
-- ServiceID '' as the single-company editions store it; a company of the multi-tenant edition has its own rows.
INSERT INTO RENDATIX_PriceReference (ID,priceName,priceType,state,ServiceID,TimeStr) VALUES ('PR0001','标准价','0',1,'','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_Product (ID,productName,standard,price,lprice,state,ServiceID,TimeStr) VALUES ('PD0001','标准版','年',1000,800,'0','','2014-01-01 00:00:00')
GO
INSERT INTO RENDATIX_PriceReference_ProductList (ID,parentID,ProductID,price) VALUES ('PL0001','PR0001','PD0001',900)
GO
