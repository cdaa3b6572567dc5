-- Weld joints (owned by wt-i17: this file holds only the columns the welder pages use, until that branch lands).
CREATE TABLE dbo.HJGL_PW_JointInfo (
    JOT_ID NVARCHAR(50) NOT NULL,
    ProjectId NVARCHAR(500) NULL,
    ISO_ID NVARCHAR(500) NULL,
    JOT_JointNo NVARCHAR(500) NULL,
    JOT_CellWelder NVARCHAR(500) NULL,
    JOT_FloorWelder NVARCHAR(500) NULL,
    JOT_WeldDate DATETIME NULL,
    CONSTRAINT PK_HJGL_PW_JointInfo PRIMARY KEY (JOT_ID)
)
GO
