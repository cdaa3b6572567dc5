-- Man hours and resource plans: the CTE department (the root of their department trees, named by id in the pages) with a
-- sub-department for its engineers.
INSERT INTO dbo.Base_Depart (DepartId, DepartCode, DepartName, SupCheckItem) VALUES
    (N'770DF268-7955-4E8E-9A47-95595B3E614C', N'CTE', N'CTE', N'0'),
    (N'770DF268-0000-4000-8000-000000000001', N'CTE-ENG', N'CTE Engineering', N'770DF268-7955-4E8E-9A47-95595B3E614C');
GO
-- Design input matrix rows (Design_Rect_Init): what one discipline issues to the others.
INSERT INTO dbo.Design_Rect_Init (DesignRectId, DesignInputChName, DesignInputEnName, DesignInputNo, IssuedDiscipline, IssuedDisciplineCode) VALUES
    (1, N'工艺流程图', N'Process Flow Diagram', N'DI-01', N'工艺 Process', N'01'),
    (2, N'设备布置图', N'Equipment Layout', N'DI-02', N'配管 Piping', N'50');
GO
