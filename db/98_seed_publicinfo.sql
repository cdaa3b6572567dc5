-- Base rows the piping class details pick from (no page of the program adds them): weld types, detection types and
-- detection rates.
INSERT INTO dbo.Base_WeldType (WeldTypeId, WeldTypeCode, WeldTypeName, Remark) VALUES
    (N'8F2C6A10-0001-4C1E-9A51-000000000001', N'B', N'对接焊缝', NULL),
    (N'8F2C6A10-0001-4C1E-9A51-000000000002', N'F', N'角焊缝', NULL),
    (N'8F2C6A10-0001-4C1E-9A51-000000000003', N'SOB', N'承插焊缝', NULL)
GO
INSERT INTO dbo.Base_DetectionType (DetectionTypeId, DetectionTypeCode, DetectionTypeName, Remark) VALUES
    (N'8F2C6A10-0002-4C1E-9A51-000000000001', N'RT', N'射线检测', NULL),
    (N'8F2C6A10-0002-4C1E-9A51-000000000002', N'UT', N'超声检测', NULL),
    (N'8F2C6A10-0002-4C1E-9A51-000000000003', N'MT', N'磁粉检测', NULL),
    (N'8F2C6A10-0002-4C1E-9A51-000000000004', N'PT', N'渗透检测', NULL)
GO
INSERT INTO dbo.Base_DetectionRate (DetectionRateId, DetectionRateCode, DetectionRateValue, Remark) VALUES
    (N'8F2C6A10-0003-4C1E-9A51-000000000001', N'5%', 5, NULL),
    (N'8F2C6A10-0003-4C1E-9A51-000000000002', N'10%', 10, NULL),
    (N'8F2C6A10-0003-4C1E-9A51-000000000003', N'20%', 20, NULL),
    (N'8F2C6A10-0003-4C1E-9A51-000000000004', N'50%', 50, NULL),
    (N'8F2C6A10-0003-4C1E-9A51-000000000005', N'100%', 100, NULL)
GO
