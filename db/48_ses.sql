-- src/SES's FCList, one-time and CT sales contracts, standard templates, SSR and contractor punishments
-- and AttachFile/webuploader3. Mapped by Model/FC_List.cs, EMC_*.cs, StandardTemplate.cs, SSR.cs, View_*.cs,
-- FC_SESRelatedData.SES.cs, FC_SESReport.cs and EMC_Punishment.SES.cs.
-- The framework contract list kept per FO number (FCListEdit).
CREATE TABLE dbo.FC_List (
    FCListId NVARCHAR(50) NOT NULL,
    No NVARCHAR(500) NULL,
    ContractTitle NVARCHAR(500) NULL,
    FO_No NVARCHAR(500) NULL,
    Contractor NVARCHAR(500) NULL,
    Contract_Admin NVARCHAR(500) NULL,
    Cost_Checker NVARCHAR(500) NULL,
    Buyer NVARCHAR(500) NULL,
    Main_Coordinator NVARCHAR(500) NULL,
    Pricing_Scheme NVARCHAR(500) NULL,
    Item NVARCHAR(500) NULL,
    Material_Group NVARCHAR(500) NULL,
    Purchase_Group NVARCHAR(500) NULL,
    Cost_Element NVARCHAR(500) NULL,
    Vendor_No NVARCHAR(500) NULL,
    Currency NVARCHAR(500) NULL,
    OriginalW NVARCHAR(500) NULL,
    Type NVARCHAR(500) NULL,
    User_Representative NVARCHAR(500) NULL,
    Applicant NVARCHAR(500) NULL,
    Validate_Date DATETIME NULL,
    Expire_Date DATETIME NULL,
    FC_Status NVARCHAR(500) NULL,
    Contact_Person NVARCHAR(500) NULL,
    Tel NVARCHAR(500) NULL,
    Total_Budget DECIMAL(18,2) NULL,
    FC_Definition NVARCHAR(500) NULL,
    Actual_Budget DECIMAL(18,2) NULL,
    Key_Contractor NVARCHAR(500) NULL,
    First_Meeting DATETIME NULL,
    Second_Meeting DATETIME NULL,
    Third_Meeting DATETIME NULL,
    Fourth_Meeting DATETIME NULL,
    CONSTRAINT PK_FC_List PRIMARY KEY (FCListId)
)
GO
-- The signed contract files of a framework contract (FC_SESRelatedData.ID).
CREATE TABLE dbo.FC_SignedContracts (
    FileId NVARCHAR(50) NOT NULL,
    FC_ID INT NULL,
    FileName NVARCHAR(500) NULL,
    FileType NVARCHAR(500) NULL,
    FileTypeCode NVARCHAR(500) NULL,
    UploadMan NVARCHAR(500) NULL,
    UploadDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_FC_SignedContracts PRIMARY KEY (FileId)
)
GO
-- The contract management files of a framework contract (FC_SESRelatedData.ID).
CREATE TABLE dbo.FC_ContractManagement (
    FileId NVARCHAR(50) NOT NULL,
    FC_ID INT NULL,
    FileName NVARCHAR(500) NULL,
    FileTypeId NVARCHAR(500) NULL,
    FileTypeCode NVARCHAR(500) NULL,
    UploadMan NVARCHAR(500) NULL,
    UploadDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_FC_ContractManagement PRIMARY KEY (FileId)
)
GO
-- A one-time contract.
CREATE TABLE dbo.EMC_OneTimeContracts (
    OneTimeContractsId NVARCHAR(50) NOT NULL,
    ItemNumber NVARCHAR(500) NULL,
    DisciplineId NVARCHAR(500) NULL,
    ItemName NVARCHAR(500) NULL,
    RegistrationDate DATETIME NULL,
    ContractAdmin NVARCHAR(500) NULL,
    CostEngineer NVARCHAR(500) NULL,
    Buyer NVARCHAR(500) NULL,
    ProjectManager NVARCHAR(500) NULL,
    ConstructionManager NVARCHAR(500) NULL,
    ConstructionEngineer NVARCHAR(500) NULL,
    TotalBudget DECIMAL(18,2) NULL,
    PriceSchemeId NVARCHAR(500) NULL,
    ContractorId NVARCHAR(500) NULL,
    DesignUnits NVARCHAR(500) NULL,
    Progress NVARCHAR(500) NULL,
    EndDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_OneTimeContracts PRIMARY KEY (OneTimeContractsId)
)
GO
-- The signed contract files of a one-time contract; FileType "1" contract, "2" changed contract.
CREATE TABLE dbo.EMC_OneTimeSignedContracts (
    FileId NVARCHAR(50) NOT NULL,
    OneTimeContractsId NVARCHAR(500) NULL,
    FileName NVARCHAR(500) NULL,
    FileType NVARCHAR(500) NULL,
    FileTypeCode NVARCHAR(500) NULL,
    UploadMan NVARCHAR(500) NULL,
    UploadDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_OneTimeSignedContracts PRIMARY KEY (FileId)
)
GO
-- The contract management files of a one-time contract (FileTypeId: Base_FileType).
CREATE TABLE dbo.EMC_OneTimeContractManagement (
    FileId NVARCHAR(50) NOT NULL,
    OneTimeContractsId NVARCHAR(500) NULL,
    FileName NVARCHAR(500) NULL,
    FileTypeId NVARCHAR(500) NULL,
    FileTypeCode NVARCHAR(500) NULL,
    UploadMan NVARCHAR(500) NULL,
    UploadDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_OneTimeContractManagement PRIMARY KEY (FileId)
)
GO
-- A CT sales contract.
CREATE TABLE dbo.EMC_CTSalesContracts (
    CTSalesContractsId NVARCHAR(50) NOT NULL,
    ContractNumber NVARCHAR(500) NULL,
    ContractTitle NVARCHAR(500) NULL,
    Customer NVARCHAR(500) NULL,
    CustomerNum NVARCHAR(500) NULL,
    PriceType NVARCHAR(500) NULL,
    ServiceType NVARCHAR(500) NULL,
    ContractPrice DECIMAL(18,2) NULL,
    VAT NVARCHAR(500) NULL,
    ContractTermStart DATETIME NULL,
    ContractTermEnd DATETIME NULL,
    Status NVARCHAR(500) NULL,
    DeptOfRevenue NVARCHAR(500) NULL,
    ConfirmedBy NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_CTSalesContracts PRIMARY KEY (CTSalesContractsId)
)
GO
-- The signed contract files of a CT sales contract; FileType "1" contract, "2" changed contract.
CREATE TABLE dbo.EMC_CTSalesSignedContracts (
    FileId NVARCHAR(50) NOT NULL,
    CTSalesContractsId NVARCHAR(500) NULL,
    FileName NVARCHAR(500) NULL,
    FileType NVARCHAR(500) NULL,
    FileTypeCode NVARCHAR(500) NULL,
    UploadMan NVARCHAR(500) NULL,
    UploadDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_CTSalesSignedContracts PRIMARY KEY (FileId)
)
GO
-- The contract management files of a CT sales contract (FileTypeId: Base_FileType).
CREATE TABLE dbo.EMC_CTSalesContractManagement (
    FileId NVARCHAR(50) NOT NULL,
    CTSalesContractsId NVARCHAR(500) NULL,
    FileName NVARCHAR(500) NULL,
    FileTypeId NVARCHAR(500) NULL,
    FileTypeCode NVARCHAR(500) NULL,
    UploadMan NVARCHAR(500) NULL,
    UploadDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_CTSalesContractManagement PRIMARY KEY (FileId)
)
GO
-- A qualification of the contractor of a framework contract (FoId: FC_SESRelatedData.ID).
CREATE TABLE dbo.EMC_Contractor_Qualification (
    QueId NVARCHAR(50) NOT NULL,
    FoId INT NULL,
    QueType NVARCHAR(500) NULL,
    QueName NVARCHAR(500) NULL,
    QueDef NVARCHAR(MAX) NULL,
    LimitStartDate DATETIME NULL,
    LimitEndDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_EMC_Contractor_Qualification PRIMARY KEY (QueId)
)
GO
-- A standard template file of a template type (Base_TemplateType).
CREATE TABLE dbo.StandardTemplate (
    TemplateId NVARCHAR(50) NOT NULL,
    TemplateTypeId NVARCHAR(500) NULL,
    TemplateCode NVARCHAR(500) NULL,
    TemplateName NVARCHAR(500) NULL,
    UploadMan NVARCHAR(500) NULL,
    UploadDate DATETIME NULL,
    Remark NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL,
    CONSTRAINT PK_StandardTemplate PRIMARY KEY (TemplateId)
)
GO
-- A service sheet (SES) and its return.
CREATE TABLE dbo.SSR (
    SSRId NVARCHAR(50) NOT NULL,
    SES_No NVARCHAR(500) NULL,
    WorkOrder NVARCHAR(500) NULL,
    Op NVARCHAR(500) NULL,
    Network NVARCHAR(500) NULL,
    Nop NVARCHAR(500) NULL,
    RequisitionerId NVARCHAR(500) NULL,
    RequisitionerName NVARCHAR(500) NULL,
    DepartmentId NVARCHAR(500) NULL,
    DepartmentName NVARCHAR(500) NULL,
    SubmmisionDate DATETIME NULL,
    ReturnDate DATETIME NULL,
    CompletionDate DATETIME NULL,
    ContractNo NVARCHAR(500) NULL,
    Address NVARCHAR(500) NULL,
    Remark NVARCHAR(MAX) NULL,
    InputDate DATETIME NULL,
    NotRetrunDuration INT NULL,
    ContractAdmin NVARCHAR(500) NULL,
    IsRetruned BIT NULL,
    RetrunDuration INT NULL,
    ReturnStatus NVARCHAR(50) NULL,
    CONSTRAINT PK_SSR PRIMARY KEY (SSRId)
)
GO
-- FC_SESRelatedData and FC_SESReport (41_mail.sql) get the columns these pages read.
ALTER TABLE dbo.FC_SESRelatedData ADD Contract_Title NVARCHAR(500) NULL, DisciplineId NVARCHAR(50) NULL,
    Contract_Admin NVARCHAR(50) NULL, Buyer NVARCHAR(500) NULL, Pricing_Scheme NVARCHAR(500) NULL, Item NVARCHAR(500) NULL,
    Material_Group NVARCHAR(500) NULL, Purchase_Group NVARCHAR(500) NULL, Cost_Element NVARCHAR(500) NULL,
    Vendor_NO NVARCHAR(500) NULL, Currency NVARCHAR(500) NULL, Original_WC NVARCHAR(500) NULL, Type NVARCHAR(500) NULL,
    User_Representative NVARCHAR(500) NULL, Applicant NVARCHAR(500) NULL, Validate_Date DATETIME NULL,
    Expire_Date DATETIME NULL, FC_Status NVARCHAR(500) NULL, Contract_Person NVARCHAR(500) NULL,
    Contract_Tel NVARCHAR(500) NULL, Total_Budget DECIMAL(18,2) NULL, Proportion_of_FC_Definition DECIMAL(18,2) NULL,
    Actual_Budget DECIMAL(18,2) NULL
GO
ALTER TABLE dbo.FC_SESReport ADD SES_No NVARCHAR(50) NULL, Work_Order DECIMAL(18,0) NULL, Network NVARCHAR(500) NULL,
    Work_Center NVARCHAR(500) NULL
GO
-- EMC_Punishment gets the columns of the safety and quality punishments of the SES pages.
ALTER TABLE dbo.EMC_Punishment ADD ItemNo NVARCHAR(50) NULL, Contractor NVARCHAR(500) NULL, Discipline NVARCHAR(500) NULL,
    Company DECIMAL(18,2) NULL, Individual DECIMAL(18,2) NULL, ViolationDegree NVARCHAR(50) NULL,
    ViolationPerson NVARCHAR(500) NULL, BYC_RU NVARCHAR(50) NULL, Requisitioner NVARCHAR(50) NULL, SES_No NVARCHAR(50) NULL,
    CompletionDate DATETIME NULL, ViolationRelatedSes NVARCHAR(500) NULL, SelectYesNo BIT NULL, Def NVARCHAR(MAX) NULL,
    AttachUrl NVARCHAR(MAX) NULL, IsAudit BIT NULL, EmailIsSend BIT NULL, AuditEmailIsSend BIT NULL,
    RelatedSesMailIsSend BIT NULL
GO
CREATE VIEW dbo.View_EMC_OneTimeContracts
AS
SELECT c.OneTimeContractsId, c.ItemNumber, c.DisciplineId, d.Discipline, c.ItemName, c.RegistrationDate,
       ca.UserName AS ContractAdminName, ce.UserName AS CostEngineerName, b.UserName AS BuyerName,
       pm.UserName AS ProjectManagerName, cm.UserName AS ConstructionManagerName, cn.UserName AS ConstructionEngineerName,
       c.TotalBudget, ps.PriceScheme, con.Contractor, c.DesignUnits, c.Progress, c.EndDate, c.Remark
FROM dbo.EMC_OneTimeContracts AS c
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = c.DisciplineId
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = c.ContractAdmin
LEFT JOIN dbo.Sys_User AS ce ON ce.UserId = c.CostEngineer
LEFT JOIN dbo.Sys_User AS b ON b.UserId = c.Buyer
LEFT JOIN dbo.Sys_User AS pm ON pm.UserId = c.ProjectManager
LEFT JOIN dbo.Sys_User AS cm ON cm.UserId = c.ConstructionManager
LEFT JOIN dbo.Sys_User AS cn ON cn.UserId = c.ConstructionEngineer
LEFT JOIN dbo.Base_PriceScheme AS ps ON ps.PriceSchemeId = c.PriceSchemeId
LEFT JOIN dbo.Base_Contractor AS con ON con.ContractorId = c.ContractorId
GO
CREATE VIEW dbo.View_EMC_CTSalesContracts
AS
SELECT cts.CTSalesContractsId, cts.ContractNumber, cts.ContractTitle, cts.Customer, cts.CustomerNum, cts.PriceType,
       cts.ServiceType, cts.ContractPrice, cts.VAT,
       (CONVERT(CHAR(10), cts.ContractTermStart, 23) + '~' + CONVERT(CHAR(10), cts.ContractTermEnd, 23)) AS ContractTerm,
       cts.Status, cts.DeptOfRevenue, dep.DepartName AS DeptOfRevenueName, cts.ConfirmedBy,
       depart.DepartName AS ConfirmedByName, cts.Remark
FROM dbo.EMC_CTSalesContracts AS cts
LEFT JOIN dbo.Base_Depart AS dep ON dep.DepartId = cts.DeptOfRevenue
LEFT JOIN dbo.Base_Depart AS depart ON depart.DepartId = cts.ConfirmedBy
GO
CREATE VIEW dbo.View_Contractor_DropDownValue
AS
SELECT ContractorId, Contractor FROM dbo.Base_Contractor
GO
-- The framework contracts with the names of their contractor, discipline and people.
CREATE VIEW dbo.View_FC_SESRelatedData
AS
SELECT fo.ID, fo.FO_NO, c.Contractor, d.Discipline, ca.UserName AS Contract_Admin, mc.UserName AS Main_Coordinator,
       fo.User_Representative, mcd.DepartName AS MCDept, fo.FC_Status, fo.Type
FROM dbo.FC_SESRelatedData AS fo
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Depart AS mcd ON mcd.DepartId = mc.DepartId
GO
-- The contractor punishments (Flag "1" safety, "2" quality) with their contract and people.
CREATE VIEW dbo.View_EMC_Punishment
AS
SELECT p.PunishmentId, p.Flag, p.PunishDate, p.FO_NO, p.ItemNo, fo.Contractor AS ContractorId,
       ISNULL(p.Contractor, c.Contractor) AS Contractor, ISNULL(p.Discipline, d.Discipline) AS Discipline, p.Location,
       p.Description, p.Company, p.Individual, (ISNULL(p.Company, 0) + ISNULL(p.Individual, 0)) AS Backcharge,
       p.ViolationDegree, fo.Contract_Admin AS Contract_AdminId, ca.UserName AS Contract_Admin,
       fo.Main_Coordinator AS Main_CoordinatorId, mc.UserName AS Main_Coordinator, mcd.DepartName AS MCDept,
       fo.User_Representative, p.BYC_RU, byc.DepartName AS BYC_RUName, p.Violation_Inspector,
       vi.UserName AS Violation_InspectorName, vid.DepartName AS InspectionDep, p.SelectYesNo, p.Def, p.CompletionDate,
       p.SES_No, p.ViolationRelatedSes, (CASE WHEN p.EmailIsSend = 1 THEN '是' ELSE '否' END) AS EmailIsSend, p.CreateDate,
       p.Requisitioner, rq.UserName AS RequisitionerName, p.IsFrame, vc.ClauseDef AS ViolationClause, p.ViolationPerson,
       p.AuditMan, am.UserName AS AuditManName, p.IsPass, p.AuditResult, p.AttachUrl
FROM dbo.EMC_Punishment AS p
LEFT JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = p.FO_NO
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Depart AS mcd ON mcd.DepartId = mc.DepartId
LEFT JOIN dbo.Base_Depart AS byc ON byc.DepartId = p.BYC_RU
LEFT JOIN dbo.Sys_User AS vi ON vi.UserId = p.Violation_Inspector
LEFT JOIN dbo.Base_Depart AS vid ON vid.DepartId = vi.DepartId
LEFT JOIN dbo.Sys_User AS rq ON rq.UserId = p.Requisitioner
LEFT JOIN dbo.Sys_User AS am ON am.UserId = p.AuditMan
LEFT JOIN dbo.EMC_ViolationClause AS vc ON vc.ViolationClauseId = p.ViolationClauseId
GO
-- The quality punishments' list (CQualityPunish) reads the same columns under this name.
CREATE VIEW dbo.View_EMC_Que_Punishment
AS
SELECT p.PunishmentId, p.Flag, p.PunishDate, p.FO_NO, p.ItemNo, fo.Contractor AS ContractorId,
       ISNULL(p.Contractor, c.Contractor) AS Contractor, ISNULL(p.Discipline, d.Discipline) AS Discipline, p.Location,
       p.Description, p.Company, p.Individual, (ISNULL(p.Company, 0) + ISNULL(p.Individual, 0)) AS Backcharge,
       p.ViolationDegree, fo.Contract_Admin AS Contract_AdminId, ca.UserName AS Contract_Admin,
       fo.Main_Coordinator AS Main_CoordinatorId, mc.UserName AS Main_Coordinator, mcd.DepartName AS MCDept,
       fo.User_Representative, p.BYC_RU, byc.DepartName AS BYC_RUName, p.Violation_Inspector,
       vi.UserName AS Violation_InspectorName, vid.DepartName AS InspectionDep, p.SelectYesNo, p.Def, p.CompletionDate,
       p.SES_No, p.ViolationRelatedSes, (CASE WHEN p.EmailIsSend = 1 THEN '是' ELSE '否' END) AS EmailIsSend, p.CreateDate,
       p.Requisitioner, rq.UserName AS RequisitionerName, p.IsFrame, vc.ClauseDef AS ViolationClause, p.ViolationPerson,
       p.AuditMan, am.UserName AS AuditManName, p.IsPass, p.AuditResult, p.AttachUrl
FROM dbo.EMC_Punishment AS p
LEFT JOIN dbo.FC_SESRelatedData AS fo ON fo.FO_NO = p.FO_NO
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Depart AS mcd ON mcd.DepartId = mc.DepartId
LEFT JOIN dbo.Base_Depart AS byc ON byc.DepartId = p.BYC_RU
LEFT JOIN dbo.Sys_User AS vi ON vi.UserId = p.Violation_Inspector
LEFT JOIN dbo.Base_Depart AS vid ON vid.DepartId = vi.DepartId
LEFT JOIN dbo.Sys_User AS rq ON rq.UserId = p.Requisitioner
LEFT JOIN dbo.Sys_User AS am ON am.UserId = p.AuditMan
LEFT JOIN dbo.EMC_ViolationClause AS vc ON vc.ViolationClauseId = p.ViolationClauseId
WHERE p.Flag = '2'
GO
