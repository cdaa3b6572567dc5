-- Man hours and resource plans: the CTE department (the root of their department trees, named by id in the pages) with a
-- sub-department for its engineers; the root is a top department (SupCheckItem '0').
INSERT INTO dbo.Base_Depart (DepartId, DepartCode, DepartName, SupCheckItem) VALUES
    (N'770DF268-7955-4E8E-9A47-95595B3E614C', N'CTE', N'CTE', N'0'),
    (N'770DF268-0000-4000-8000-000000000001', N'CTE-ENG', N'CTE Engineering', N'770DF268-7955-4E8E-9A47-95595B3E614C');
GO
-- Design input matrix rows (Design_Rect_Init): what one discipline issues to the others.
INSERT INTO dbo.Design_Rect_Init (DesignRectId, DesignInputChName, DesignInputEnName, DesignInputNo, IssuedDiscipline, IssuedDisciplineCode) VALUES
    (1, N'工艺流程图', N'Process Flow Diagram', N'DI-01', N'工艺 Process', N'01'),
    (2, N'设备布置图', N'Equipment Layout', N'DI-02', N'配管 Piping', N'50');
GO
-- The design disciplines/WBS of the resource plans (Base_DisciplinesWBS type 1): the resource plan pages read the design
-- grid's rows by position (process, civil, equipment, electrical and instrument leads), so they need these twelve.
INSERT INTO dbo.Base_DisciplinesWBS (DisciplinesWBSId, DisciplinesWBSCode, DisciplinesWBSName, WBS, NetworkOper, WorkorderOper, Roles, Type) VALUES
    (N'5D1A0000-0000-4000-8000-000000000001', N'D01', N'PID', N'E.01', N'0010', N'0010', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000002', N'D02', N'Process', N'E.02', N'0020', N'0020', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000003', N'D03', N'Civil', N'E.03', N'0030', N'0030', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000004', N'D04', N'Structure', N'E.04', N'0040', N'0040', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000005', N'D05', N'Architecture', N'E.05', N'0050', N'0050', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000006', N'D06', N'Plumbing', N'E.06', N'0060', N'0060', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000007', N'D07', N'Process Safety', N'E.07', N'0070', N'0070', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000008', N'D08', N'Equipment', N'E.08', N'0080', N'0080', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000009', N'D09', N'Piping', N'E.09', N'0090', N'0090', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000010', N'D10', N'Electrical', N'E.10', N'0100', N'0100', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000011', N'D11', N'Telecom', N'E.11', N'0110', N'0110', N'Designer', N'1'),
    (N'5D1A0000-0000-4000-8000-000000000012', N'D12', N'Instrument', N'E.12', N'0120', N'0120', N'Designer', N'1');
GO
-- The role prefix of their designers, checkers, approvers and leaders (the man-hour rows' Roles: CTE_Designer ...).
UPDATE dbo.Base_DisciplinesWBS SET Designer = N'CTE', Checker = N'CTE', Approver = N'CTE', Leader = N'CTE'
WHERE DisciplinesWBSId LIKE N'5D1A0000-%'
GO
-- The project manager's discipline (type 4): the resource plan's project manager hours go to it.
INSERT INTO dbo.Base_DisciplinesWBS (DisciplinesWBSId, DisciplinesWBSCode, DisciplinesWBSName, WBS, NetworkOper, NetworkOper1, WorkorderOper, Roles, Type) VALUES
    (N'5D1A0000-0000-4000-8000-000000000090', N'P01', N'Project Management', N'P.01', N'0900', N'0001', N'0900', N'PM', N'4');
GO
