-- SES related data (SESRelatedData and its contract management windows), SES reports (SESReport), CPT and CCP.
-- Mapped by Model/FC_SESRelatedData.SESRelated.cs, FC_SESReport.SESReport.cs, FC_ContractManagement.SESRelated.cs,
-- View_FC_SESRelatedData.SESRelated.cs, View_FC_ContractManagementLists.cs, View_FC_Report.cs, SESList.cs, CPTList.cs,
-- FC_SESReportToCPT.cs, CCP_List.cs, CCP_SESList.cs and FilesManagement.cs.
ALTER TABLE dbo.FC_SESRelatedData ADD Allocation NVARCHAR(50) NULL, BuyerId NVARCHAR(50) NULL,
    ConnectedTransaction NVARCHAR(50) NULL, ConstRecords NVARCHAR(50) NULL, Cost_Checker NVARCHAR(50) NULL,
    CreateDate DATETIME NULL, CreatePerson NVARCHAR(50) NULL, DateIn DATETIME NULL, Email NVARCHAR(500) NULL,
    ExceedLimit INT NULL, FOTypeId NVARCHAR(50) NULL, IfExtend BIT NULL, InitialAllocation DECIMAL(18,2) NULL,
    InitialBudget DECIMAL(18,2) NULL, MainHead NVARCHAR(500) NULL, MainHeadContact NVARCHAR(500) NULL,
    ModifyDate DATETIME NULL, ModifyPerson NVARCHAR(50) NULL, PreviousFO NVARCHAR(50) NULL,
    ProjectManager NVARCHAR(500) NULL, ProjectManagerContact NVARCHAR(500) NULL, Remark NVARCHAR(MAX) NULL,
    SafetyOfficer NVARCHAR(500) NULL, SafetyOfficerContact NVARCHAR(500) NULL
GO
ALTER TABLE dbo.FC_SESReport ADD Short_Descrption NVARCHAR(500) NULL, Start_Date DATETIME NULL, End_Date DATETIME NULL,
    Created_by NVARCHAR(500) NULL, Created_on DATETIME NULL, TECO_Format DATETIME NULL, Item DECIMAL(18,2) NULL,
    Vendor_Name NVARCHAR(500) NULL, Discipline NVARCHAR(500) NULL, SSR_budget DECIMAL(18,2) NULL, Currency NVARCHAR(50) NULL,
    Contractor_quotation DECIMAL(18,2) NULL, SSR_Actual_cost DECIMAL(18,2) NULL, Cost_checker NVARCHAR(500) NULL,
    Tax_rate DECIMAL(18,4) NULL, Changed_by NVARCHAR(500) NULL, Deviation DECIMAL(18,2) NULL,
    Deviation_Percentage DECIMAL(18,4) NULL, Overrun NVARCHAR(500) NULL, Long_text NVARCHAR(MAX) NULL,
    Function_location NVARCHAR(500) NULL, Main_work_center NVARCHAR(500) NULL, Cost_center NVARCHAR(500) NULL,
    WBS NVARCHAR(500) NULL, TODAY DATETIME NULL, CS_REC_Format DATETIME NULL, No_SUBM_To_today NVARCHAR(50) NULL,
    Contractor_duration DECIMAL(18,2) NULL, Engineer_confirmed_o DATETIME NULL, ENG_CONF_Format DATETIME NULL,
    No_BoQ_CONF_to_today NVARCHAR(50) NULL, BoQ_confirmation_dur DECIMAL(18,2) NULL, SES_Confirmed_on DATETIME NULL,
    SES_CONF_Format DATETIME NULL, No_SES_to_today NVARCHAR(50) NULL, Settlement_duration DECIMAL(18,2) NULL,
    Invoiced_on DATETIME NULL, Invoice_duration DECIMAL(18,2) NULL, Payment_made_on DATETIME NULL,
    Payment_duration DECIMAL(18,2) NULL, Remark1 NVARCHAR(MAX) NULL, Remark2 NVARCHAR(MAX) NULL, Accepted NVARCHAR(50) NULL, DateIn DATETIME NULL,
    Dep NVARCHAR(50) NULL, Section NVARCHAR(50) NULL, Reduced_by_quantity DECIMAL(18,2) NULL, User_field NVARCHAR(500) NULL
GO
ALTER TABLE dbo.FC_ContractManagement ADD AuditDate DATETIME NULL, AuditResult NVARCHAR(500) NULL, BycDept NVARCHAR(50) NULL,
    EndDate DATETIME NULL, OccurDate DATETIME NULL, RenvetraDept NVARCHAR(50) NULL, StartDate DATETIME NULL,
    SupplementedBudget DECIMAL(18,2) NULL, TotalBudget DECIMAL(18,2) NULL
GO
-- The SES entries as imported for CPT reports.
CREATE TABLE dbo.FC_SESReportToCPT (
    ID INT IDENTITY(1,1) NOT NULL,
    SES_No NVARCHAR(50) NULL, FO NVARCHAR(50) NULL, Short_Descrption NVARCHAR(500) NULL, Start_Date DATETIME NULL,
    End_Date DATETIME NULL, Created_by NVARCHAR(500) NULL, Created_on DATETIME NULL, TECO_Date DATETIME NULL,
    TECO_Format DATETIME NULL, Requisitioner NVARCHAR(500) NULL, Item DECIMAL(18,2) NULL, Vendor_Name NVARCHAR(500) NULL,
    SSR_budget DECIMAL(18,2) NULL, Currency NVARCHAR(50) NULL, Contractor_quotation DECIMAL(18,2) NULL,
    SSR_Actual_cost DECIMAL(18,2) NULL, Tax_rate DECIMAL(18,4) NULL, Changed_by NVARCHAR(500) NULL,
    Deviation DECIMAL(18,2) NULL, Deviation_Percentage DECIMAL(18,4) NULL, Long_text NVARCHAR(MAX) NULL,
    Work_Order DECIMAL(18,0) NULL, Function_location NVARCHAR(500) NULL, Main_work_center NVARCHAR(500) NULL,
    Work_Center NVARCHAR(500) NULL, Cost_center NVARCHAR(500) NULL, WBS NVARCHAR(500) NULL, Network NVARCHAR(500) NULL,
    Claim_sheets_receive DATETIME NULL, CS_REC_Format DATETIME NULL, Contractor_duration DECIMAL(18,2) NULL,
    Engineer_confirmed_o DATETIME NULL, ENG_CONF_Format DATETIME NULL, BoQ_confirmation_dur DECIMAL(18,2) NULL,
    SES_Confirmed_on DATETIME NULL, SES_CONF_Format DATETIME NULL, Settlement_duration DECIMAL(18,2) NULL,
    Invoiced_on DATETIME NULL, Invoice_duration DECIMAL(18,2) NULL, Payment_made_on DATETIME NULL,
    Payment_duration DECIMAL(18,2) NULL, Accepted NVARCHAR(50) NULL, Deleted NVARCHAR(50) NULL, Blocked NVARCHAR(50) NULL,
    DateIn DATETIME NULL, UserId NVARCHAR(50) NULL,
    CONSTRAINT PK_FC_SESReportToCPT PRIMARY KEY (ID)
)
GO
-- A CPT report of one contract (Contract_No: the FO number).
CREATE TABLE dbo.CPTList (
    ID INT IDENTITY(1,1) NOT NULL,
    CPT_No NVARCHAR(50) NULL, Contract_No NVARCHAR(50) NULL, Contractor NVARCHAR(50) NULL, ContractorEng NVARCHAR(500) NULL,
    ContractorCN NVARCHAR(500) NULL, FC_Desctription NVARCHAR(500) NULL, FC_Price_Scheme NVARCHAR(50) NULL,
    FC_Start_Date DATETIME NULL, FC_End_Date DATETIME NULL, CA NVARCHAR(50) NULL, Currency NVARCHAR(50) NULL,
    Tax DECIMAL(18,4) NULL, Net_Amount DECIMAL(18,2) NULL, Tax_Amount NVARCHAR(50) NULL, CT_Director NVARCHAR(50) NULL,
    CT_GM NVARCHAR(50) NULL, Comment NVARCHAR(MAX) NULL, Report_Date DATETIME NULL, UserId NVARCHAR(50) NULL,
    Last_Payment NVARCHAR(50) NULL,
    CONSTRAINT PK_CPTList PRIMARY KEY (ID)
)
GO
-- The SES entries of a CPT report.
CREATE TABLE dbo.SESList (
    SES NVARCHAR(50) NOT NULL,
    CPT_No NVARCHAR(50) NULL, Requistioner NVARCHAR(500) NULL, Short_Description NVARCHAR(500) NULL, Start_Date DATETIME NULL,
    End_Date DATETIME NULL, Budget DECIMAL(18,2) NULL, Quotation DECIMAL(18,2) NULL, Net_Value DECIMAL(18,2) NULL,
    Punishment DECIMAL(18,2) NULL, Tax_Value DECIMAL(18,2) NULL, Deviation NVARCHAR(50) NULL, By_Perc NVARCHAR(50) NULL,
    Deduction NVARCHAR(50) NULL, Con_Days INT NULL, BoQ_Days INT NULL, SES_Days INT NULL, Submit_Date DATETIME NULL,
    UserId NVARCHAR(50) NULL,
    CONSTRAINT PK_SESList PRIMARY KEY (SES)
)
GO
-- A CCP (contract completion payment) and its settlement lines.
CREATE TABLE dbo.CCP_List (
    ID INT IDENTITY(1,1) NOT NULL,
    CCP_No INT NULL, CPT_No NVARCHAR(50) NULL, Contract_No NVARCHAR(50) NULL, Contract_Id INT NULL,
    Contractor_CN NVARCHAR(500) NULL, Contractor_Eng NVARCHAR(500) NULL, Contract_Title NVARCHAR(500) NULL,
    Pricing_Method NVARCHAR(500) NULL, Created_Time DATETIME NULL, Created_UserId NVARCHAR(50) NULL,
    Created_UserName NVARCHAR(500) NULL, Buyer NVARCHAR(500) NULL, Contract_Budget DECIMAL(18,2) NULL,
    Contract_Type NVARCHAR(500) NULL, Payment_Term NVARCHAR(50) NULL, Vendor_Code NVARCHAR(500) NULL,
    CONSTRAINT PK_CCP_List PRIMARY KEY (ID)
)
GO
CREATE TABLE dbo.CCP_SESList (
    ID INT IDENTITY(1,1) NOT NULL,
    CCP_No INT NULL, CCP_Id INT NOT NULL, CPT_No NVARCHAR(50) NULL, CPT_Id INT NULL, Ses_No NVARCHAR(50) NULL, Ses_Id INT NULL,
    Contract_No NVARCHAR(50) NULL, Contract_Id INT NULL, Project_Name NVARCHAR(500) NULL,
    Contractor_Quotation DECIMAL(18,2) NULL, Incl_Tax DECIMAL(18,2) NULL, ThirdParty_PriceReview DECIMAL(18,2) NULL,
    Con_Days INT NULL, Reduction DECIMAL(18,2) NULL, Reduction_Rate DECIMAL(18,4) NULL,
    Deduction_DeductionRate DECIMAL(18,2) NULL, DelayedDeduction DECIMAL(18,2) NULL, Final_SettlementAmount DECIMAL(18,2) NULL,
    Created_Time DATETIME NULL, Created_UserId NVARCHAR(50) NULL, Created_UserName NVARCHAR(500) NULL,
    Created_ChineseName NVARCHAR(500) NULL,
    CONSTRAINT PK_CCP_SESList PRIMARY KEY (ID)
)
GO
-- The files uploaded to a CCP (FO: "<CCP id>_合同(<contract>)_类型(<type>)").
CREATE TABLE dbo.FilesManagement (
    FileId NVARCHAR(50) NOT NULL,
    FO NVARCHAR(500) NULL, FileName NVARCHAR(500) NULL, FileType NVARCHAR(50) NULL, FileLength NVARCHAR(50) NULL,
    FileUrl NVARCHAR(MAX) NULL, UploadUser NVARCHAR(500) NULL, UploadDate DATETIME NULL, Remark NVARCHAR(MAX) NULL,
    CONSTRAINT PK_FilesManagement PRIMARY KEY (FileId)
)
GO
-- The framework contracts with the names of their contractor, discipline, people and codes (the columns of db/48_ses.sql's view first).
DROP VIEW dbo.View_FC_SESRelatedData
GO
CREATE VIEW dbo.View_FC_SESRelatedData
AS
SELECT fo.ID, fo.FO_NO, c.Contractor, d.Discipline, ca.UserName AS Contract_Admin, mc.UserName AS Main_Coordinator,
       ur.UserName AS User_Representative, mcd.DepartName AS MCDept, fo.FC_Status, t.Type,
       fo.Contract_Title, fo.Contractor AS ContractorId, c.Contractor AS Contractor_Eng, c.ContractorCN AS Contraor_CN,
       fo.DisciplineId, fo.Original_WC AS DisciplineCategory, fo.Contract_Admin AS Contract_AdminId,
       fo.Main_Coordinator AS Main_CoordinatorId, fo.Buyer, cc.UserName AS Cost_Checker, fo.FOTypeId, ft.FOType,
       ps.PriceScheme AS Pricing_Scheme, fo.Pricing_Scheme AS Pricing_SchemeId, it.Item, cu.Currency,
       fo.Material_Group, fo.Purchase_Group, fo.Cost_Element, fo.Vendor_NO, fo.Validate_Date, fo.Expire_Date,
       fo.Contract_Person, fo.Contract_Tel, fo.Email, fo.MainHead, fo.MainHeadContact, fo.SafetyOfficer,
       fo.SafetyOfficerContact, fo.ProjectManager, fo.ProjectManagerContact, fo.Allocation,
       fo.Proportion_of_FC_Definition AS VolumeAllocation, fo.Actual_Budget, fo.ConnectedTransaction AS Connectedtransaction,
       fo.ExceedLimit, fo.ConstRecords, fo.Remark, d.Discipline AS Discipline_Eng, ca.ChineseName,
       CAST(DATEDIFF(day, GETDATE(), fo.Expire_Date) AS NVARCHAR(50)) AS RemainingDuration,
       (fo.Actual_Budget - ISNULL((SELECT SUM(r.SSR_Actual_cost) FROM dbo.FC_SESReport AS r WHERE r.FO = fo.FO_NO), 0)) AS RemainingBudget
FROM dbo.FC_SESRelatedData AS fo
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Depart AS mcd ON mcd.DepartId = mc.DepartId
LEFT JOIN dbo.Sys_User AS cc ON cc.UserId = fo.Cost_Checker
LEFT JOIN dbo.Base_FOType AS ft ON ft.FOTypeId = fo.FOTypeId
LEFT JOIN dbo.Base_PriceScheme AS ps ON ps.PriceSchemeId = fo.Pricing_Scheme
LEFT JOIN dbo.Base_Item AS it ON it.ItemId = fo.Item
LEFT JOIN dbo.Base_Currency AS cu ON cu.CurrencyId = fo.Currency
LEFT JOIN dbo.Sys_User AS ur ON ur.UserId = fo.User_Representative
LEFT JOIN dbo.Base_Type AS t ON t.TypeId = fo.Type
GO
-- The contract management files with their contract and names (SESRelatedData's management export).
CREATE VIEW dbo.View_FC_ContractManagementLists
AS
SELECT con.FileId, con.FC_ID, con.FileTypeId, con.FileTypeCode, con.FileName, con.UploadMan, u.UserName AS UploadManName,
       con.UploadDate, con.Remark, con.AttachUrl, fc.FO_NO, fc.PreviousFO, fc.InitialBudget,
       (CASE WHEN c.Contractor IS NOT NULL THEN (CASE WHEN c.ContractorCN IS NOT NULL THEN c.Contractor + ' ' + c.ContractorCN ELSE c.Contractor END) ELSE c.ContractorCN END) AS Contractor,
       t.Type AS ContractorType, con.SupplementedBudget, con.TotalBudget,
       (fc.Proportion_of_FC_Definition * 100.0) AS CurrentAllocation, con.StartDate, con.EndDate, con.AuditDate,
       con.AuditResult, con.OccurDate, rd.DepartName AS RenvetraDeptName
FROM dbo.FC_ContractManagement AS con
LEFT JOIN dbo.Sys_User AS u ON u.UserId = con.UploadMan
LEFT JOIN dbo.FC_SESRelatedData AS fc ON fc.ID = con.FC_ID
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fc.Contractor
LEFT JOIN dbo.Base_Type AS t ON t.TypeId = fc.Type
LEFT JOIN dbo.Base_Depart AS rd ON rd.DepartId = con.RenvetraDept
GO
-- The contracts with their budget and the SES costs against it (SESRelatedData's FO report export).
CREATE VIEW dbo.View_FC_Report
AS
SELECT fo.ID, fo.FO_NO, fo.FC_Status, fo.ConstRecords, fo.DisciplineId, d.Discipline, fo.Contractor AS ContractorId,
       c.Contractor, fo.Contract_Admin AS Contract_AdminId, ca.UserName AS Contract_Admin, fo.Buyer,
       fo.Main_Coordinator AS Main_CoordinatorId, mc.UserName AS Main_Coordinator, mcd.DepartName AS MCDept,
       fo.Actual_Budget AS Budget, s.Actual_Cost, s.Commitment, (ISNULL(s.Actual_Cost, 0) + ISNULL(s.Commitment, 0)) AS Spending_commitment,
       fo.Validate_Date, fo.Expire_Date,
       (fo.Actual_Budget - ISNULL(s.Actual_Cost, 0) - ISNULL(s.Commitment, 0)) AS UnusedBudget,
       CAST(NULL AS NVARCHAR(50)) AS UnusedBudgetRate,
       CAST(fo.Proportion_of_FC_Definition AS NVARCHAR(50)) AS Volume_Allocation, CAST(NULL AS NVARCHAR(50)) AS Target_Volume,
       CAST(NULL AS NVARCHAR(50)) AS Actual_Volume, CAST(NULL AS NVARCHAR(50)) AS Volume_Deviation,
       CAST(NULL AS NVARCHAR(50)) AS Volume_allocation_deviation, CAST(NULL AS NVARCHAR(50)) AS Budget_Running_out,
       CAST(NULL AS NVARCHAR(50)) AS Budget_progress_VS_Time
FROM dbo.FC_SESRelatedData AS fo
LEFT JOIN (SELECT r.FO, SUM(r.SSR_Actual_cost) AS Actual_Cost,
                  SUM(CASE WHEN r.SSR_Actual_cost IS NULL THEN r.SSR_budget ELSE 0 END) AS Commitment
           FROM dbo.FC_SESReport AS r GROUP BY r.FO) AS s ON s.FO = fo.FO_NO
LEFT JOIN dbo.Base_Contractor AS c ON c.ContractorId = fo.Contractor
LEFT JOIN dbo.Base_Discipline AS d ON d.DisciplineId = fo.DisciplineId
LEFT JOIN dbo.Sys_User AS ca ON ca.UserId = fo.Contract_Admin
LEFT JOIN dbo.Sys_User AS mc ON mc.UserId = fo.Main_Coordinator
LEFT JOIN dbo.Base_Depart AS mcd ON mcd.DepartId = mc.DepartId
GO
