-- Welding base lists that no page of the program maintains but the weld control table
-- (HJGLServer/BaseInfo/WeldControl) and the material-consumable table (MaterialCompare) choose from.
INSERT INTO dbo.HJGL_BS_NDTRate (NDTR_ID, NDTR_Code, NDTR_Name, NDTR_Rate) VALUES
    ('HJGL-NDTR-05', '05', '5%', 5),
    ('HJGL-NDTR-10', '10', '10%', 10),
    ('HJGL-NDTR-20', '20', '20%', 20),
    ('HJGL-NDTR-100', '100', '100%', 100)
GO
INSERT INTO dbo.HJGL_BS_ExecStandard (ExecStandardId, ExecStandardCode, ExecStandardName) VALUES
    ('HJGL-EXEC-01', '01', 'GB 50235'),
    ('HJGL-EXEC-02', '02', 'GB 50184'),
    ('HJGL-EXEC-03', '03', 'SH/T 3501')
GO
INSERT INTO dbo.HJGL_BS_IsoClass (ISC_ID, ISC_IsoCode, ISC_IsoName) VALUES
    ('HJGL-ISC-GC1', 'GC1', 'GC1'),
    ('HJGL-ISC-GC2', 'GC2', 'GC2'),
    ('HJGL-ISC-GC3', 'GC3', 'GC3')
GO
-- Consumables: WMT_MatType 1 = wire, 2 = electrode.
INSERT INTO dbo.HJGL_BS_WeldMaterial (WMT_ID, WMT_MatCode, WMT_MatName, WMT_MatType) VALUES
    ('HJGL-WMT-ER50-6', 'ER50-6', 'ER50-6', '1'),
    ('HJGL-WMT-ER308L', 'ER308L', 'ER308L', '1'),
    ('HJGL-WMT-J427', 'J427', 'J427', '2'),
    ('HJGL-WMT-A102', 'A102', 'A102', '2')
GO
