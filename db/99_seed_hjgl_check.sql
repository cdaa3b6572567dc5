-- HJGL testing: the radiographic testing method, which the check pages (CheckManage, RTQualityRating,
-- CheckRecordPrint, QualityRating ...) name by this id.
INSERT INTO dbo.HJGL_BS_NDTType (NDT_ID, NDT_Code, NDT_Name, SysType, ProjectSoft)
VALUES ('20d2cbca-8b3d-434b-b1c1-181796986fa5', 'RT', '射线检测', '射线检测', '1');
GO
