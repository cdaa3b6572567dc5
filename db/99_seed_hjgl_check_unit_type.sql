-- HJGL testing: the project role of the unit a testing trust is sent to (Project_Unit.UnitType "8",
-- the check units TrustManageItemEdit lists), beside the seed's types 1-5.
INSERT INTO dbo.Base_UnitType (UnitTypeId, UnitTypeCode, UnitTypeName) VALUES (N'8', N'8', N'无损检测单位');
GO
