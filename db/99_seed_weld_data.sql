-- Weld data that no page of the program keeps.
-- HJGL pipelines (HJGL/WeldingManage/PipelineManageEdit): 介质 and 材质标准.
INSERT INTO dbo.HJGL_BS_Service (SER_ID, SER_Code, SER_Name, SER_Abbreviate) VALUES
    (N'3C7E9D20-0001-4B2A-8C11-000000000001', N'W', N'水', N'W'),
    (N'3C7E9D20-0001-4B2A-8C11-000000000002', N'S', N'蒸汽', N'S'),
    (N'3C7E9D20-0001-4B2A-8C11-000000000003', N'A', N'空气', N'A')
GO
INSERT INTO dbo.HJGL_BS_MaterialStandard (MaterialStandardId, MaterialStandardCode, MaterialStandardName) VALUES
    (N'3C7E9D20-0002-4B2A-8C11-000000000001', N'GB/T 8163', N'输送流体用无缝钢管'),
    (N'3C7E9D20-0002-4B2A-8C11-000000000002', N'GB/T 14976', N'流体输送用不锈钢无缝钢管')
GO
-- Pipe welding process (src/WeldingProcess): materials, media and welding positions.
INSERT INTO dbo.Base_Material (MaterialId, MaterialCode, MaterialType) VALUES
    (N'3C7E9D20-0003-4B2A-8C11-000000000001', N'20#', N'碳钢'),
    (N'3C7E9D20-0003-4B2A-8C11-000000000002', N'S30408', N'不锈钢')
GO
INSERT INTO dbo.Base_Medium (MediumId, MediumCode) VALUES
    (N'3C7E9D20-0004-4B2A-8C11-000000000001', N'W'),
    (N'3C7E9D20-0004-4B2A-8C11-000000000002', N'S')
GO
INSERT INTO dbo.Base_WeldingLocation (WeldingLocationId, WeldingLocationCode) VALUES
    (N'3C7E9D20-0005-4B2A-8C11-000000000001', N'1G'),
    (N'3C7E9D20-0005-4B2A-8C11-000000000002', N'2G'),
    (N'3C7E9D20-0005-4B2A-8C11-000000000003', N'5G'),
    (N'3C7E9D20-0005-4B2A-8C11-000000000004', N'6G')
GO
-- A welder of the pipe welding process (施工单位) with its qualified item (Welder_WelderQualify, which the weld report
-- checks): GTAW, carbon steel, butt welds, every position, no size limits.
INSERT INTO dbo.Welder_Welder (WelderId, WelderCode, WelderName, UnitId, IsOnDuty) VALUES
    (N'3C7E9D20-0006-4B2A-8C11-000000000001', N'WQ01', N'合格焊工', N'6B1D3C2A-0000-4000-8000-000000000005', 1)
GO
INSERT INTO dbo.Welder_WelderQualify (WelderQualifyId, WelderId, QualificationItem, WeldingMethod, MaterialType, WeldType, WeldingLocation, ThicknessMax, SizesMin, LimitDate) VALUES
    (N'3C7E9D20-0007-4B2A-8C11-000000000001', N'3C7E9D20-0006-4B2A-8C11-000000000001', N'GTAW-FeI-6G', N'GTAW', N'碳钢', N'B', N'ALL', 0, 0, '2099-12-31')
GO
-- Stand-in for the other system's welder records (OAM_User, OAM_UesrQualified), which Welder/WelderManage's 同步 takes over.
INSERT INTO dbo.OAM_User (MID_ID, MID_Code, MID_Name, MID_Unit, MID_Sex, MID_IdentityCard, MID_IfOnGuard) VALUES
    (1, N'OA001', N'外部焊工甲', N'6B1D3C2A-0000-4000-8000-000000000005', N'1', N'110101199001010011', 1),
    (2, N'OA002', N'外部焊工乙', N'6B1D3C2A-0000-4000-8000-000000000005', N'1', N'110101199001010022', 1)
GO
INSERT INTO dbo.OAM_UesrQualified (MIDWelder_ID, MIDWelder_Code, MIDWelder_QualifiedProjectCode, MIDWelder_LimitDate) VALUES
    (1, N'OA001', N'GTAW-FeI-6G-3/60', '2099-12-31'),
    (2, N'OA002', N'SMAW-FeII-5G-6/60+GTAW-FeI-6G', '2099-12-31')
GO
