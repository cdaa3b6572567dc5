-- Seed rows of the start: systems (menu modules), roles, the administrator, the menu tree with its
-- buttons, and the administrator role's rights on every menu and button.
-- Menu modules (Sys_System.SystemId = Sys_Menu.MenuModule = default.aspx?menuModule=):
--   1 综合平台
--   2 焊接管理(公司级)
--   3 焊接管理(项目级)
--   4 压力容器(公司级)
--   5 压力容器(项目级)
--   6 焊工管理
--   7 焊材管理
--   8 承包商与项目管理

INSERT INTO dbo.Sys_System (SystemId, SystemName, SystemType, IsMoreProject, IsEnable, SorIndex) VALUES
    (N'1', N'综合平台', N'0', 0, 1, 1),
    (N'2', N'焊接管理(公司级)', N'1', 0, 1, 2),
    (N'3', N'焊接管理(项目级)', N'1', 1, 1, 3),
    (N'4', N'压力容器(公司级)', N'1', 0, 1, 4),
    (N'5', N'压力容器(项目级)', N'1', 1, 1, 5),
    (N'6', N'焊工管理', N'0', 0, 1, 6),
    (N'7', N'焊材管理', N'0', 0, 1, 7),
    (N'8', N'承包商与项目管理', N'0', 0, 1, 8);
GO
INSERT INTO dbo.Sys_Role (RoleId, RoleName, RoleType, SortIndex) VALUES
    (N'0A0B5B3E-0000-4000-8000-000000000001', N'系统管理员', N'0', 1),
    (N'0A0B5B3E-0000-4000-8000-000000000002', N'普通用户', N'1', 2),
    (N'0A0B5B3E-0000-4000-8000-000000000003', N'承包商负责人', N'1', 3),
    (N'483fa2a4-f9c6-448a-ab6c-ad7424131514', N'Contract Admin', N'1', 4),
    (N'66726eed-5ed2-46b9-ae34-b53342821e5a', N'Cost Engineer', N'1', 5),
    (N'39be6729-aecc-46cb-bfe2-08e6974c557f', N'Manhours Manager', N'1', 6),
    (N'56f738a9-afeb-4639-8c51-6981d17e6cb3', N'项目负责人', N'1', 7),
    (N'B1FA72CD-09E7-4BAA-B8ED-F16A6ACCB1E2', N'焊材保管员', N'1', 8);
GO
-- The administrator: account gly, password gly123 (stored as its SHA-256 hash, see Sys_UserService.EncryptionPassword).
INSERT INTO dbo.Sys_User (UserId, Account, UserCode, UserName, Password, RoleId, IsPost, AllowLoginSystem, LoginSystemId) VALUES
    (N'AF17168B-87BD-466E-1111-F0A0A1158F9B', N'gly', N'000', N'系统管理员', N'35E947EA166E7E28BDE3520B80564DD984D4DFA2F1211F89DB861209F642C630', N'0A0B5B3E-0000-4000-8000-000000000001', 1, N'1|2|3|4|5|6|7|8', N'1');
GO
-- Unit types (Base_Unit.UnitTypeId; the same codes as a unit's role in a project, Project_Unit.UnitType) and one unit
-- of each, so that users can be added and projects given their units from the pages (no page of the program adds units).
-- The construction unit is a sub unit (IsSubUnit: a construction contractor).
INSERT INTO dbo.Base_UnitType (UnitTypeId, UnitTypeCode, UnitTypeName) VALUES
    (N'1', N'1', N'建设单位'),
    (N'2', N'2', N'总包单位'),
    (N'3', N'3', N'监理单位'),
    (N'4', N'4', N'检测单位'),
    (N'5', N'5', N'施工单位');
INSERT INTO dbo.Base_Unit (UnitId, UnitCode, UnitName, IsSubUnit, UnitTypeId) VALUES
    (N'6B1D3C2A-0000-4000-8000-000000000001', N'U01', N'建设单位', 0, N'1'),
    (N'6B1D3C2A-0000-4000-8000-000000000002', N'U02', N'总包单位', 0, N'2'),
    (N'6B1D3C2A-0000-4000-8000-000000000003', N'U03', N'监理单位', 0, N'3'),
    (N'26645a1f-3256-4962-9b27-d33d7dea087e', N'U04', N'检测单位', 0, N'4'),
    (N'6B1D3C2A-0000-4000-8000-000000000005', N'U05', N'施工单位', 1, N'5');
GO
