// Tests of the SQL Server stand-in (stubs/SqlServer): T-SQL shapes the pages, BLL.SQLHelper and
// LINQ to SQL send, run through TDS with System.Data.SqlClient against PostgreSQL (env SGGL_PG).
#pragma warning disable CS0618 // System.Data.SqlClient is the client family Mono ships
using System.Data;
using System.Data.SqlClient;
using Npgsql;
using Xunit;

namespace Sggl.Tests.SqlServerStandIn;

public sealed class StandInFixture
{
    public readonly string ConnString;

    const string Schema = """
CREATE TABLE [dbo].[Sys_User](
    [UserId] [nvarchar](50) NOT NULL PRIMARY KEY,
    [UserName] [nvarchar](50) NULL,
    [IsPost] [bit] NULL,
    [Salary] [decimal](18, 2) NULL,
    [CreateDate] [datetime] NULL,
    [Token] [uniqueidentifier] NULL,
    [Photo] [varbinary](max) NULL)
GO
CREATE TABLE [dbo].[SSR](
    [SSRId] [nvarchar](50) NOT NULL,
    [SES_No] [nvarchar](50) NULL,
    [WorkOrder] [nvarchar](50) NULL,
    [Op] [nvarchar](50) NULL,
    [SubmmisionDate] [datetime] NULL,
    [ReturnDate] [datetime] NULL,
    [IsRetruned] [bit] NULL,
    [ContractAdmin] [nvarchar](50) NULL,
    CONSTRAINT [PK_SSR] PRIMARY KEY CLUSTERED ([SSRId] ASC))
GO
CREATE TABLE HJGL_BS_NDTType (NDT_ID nvarchar(50) NOT NULL PRIMARY KEY, NDT_Code nvarchar(50))
CREATE TABLE HJGL_BO_BatchDetail (BatchDetailId nvarchar(50) NOT NULL PRIMARY KEY, NDT nvarchar(200), JOT_JointNo nvarchar(50))
CREATE TABLE Sys_Log (LogId int IDENTITY(1,1) NOT NULL PRIMARY KEY, Msg nvarchar(max), LogTime datetime DEFAULT (getdate()))
CREATE TABLE Weld_UsingPlan (UsingPlanId nvarchar(50) NOT NULL PRIMARY KEY, WeldId nvarchar(50), Amount decimal(18, 2), OrderDate datetime, IsCancel bit)
GO
INSERT INTO Sys_User (UserId, UserName, IsPost, Salary, CreateDate) VALUES ('u1', N'张三', 1, 1200.50, '2024-03-05 08:30:00')
INSERT INTO Sys_User (UserId, UserName, IsPost, Salary, CreateDate) VALUES ('u2', N'李四', 0, 900, '2024-03-06 09:00:00')
INSERT INTO Sys_User (UserId, UserName, IsPost, Salary, CreateDate) VALUES ('u3', N'admin', NULL, NULL, NULL)
INSERT INTO SSR VALUES ('s1', 'SES-001', 'WO1', '10', '2024-01-10', '2024-01-15 13:45:10', 1, 'u1')
INSERT INTO SSR VALUES ('s2', 'SES-002', 'WO2', NULL, '2024-02-01', NULL, 0, 'u2')
INSERT INTO HJGL_BS_NDTType VALUES ('1', 'RT'), ('2', 'UT'), ('3', 'PT')
INSERT INTO HJGL_BO_BatchDetail VALUES ('b1', '3,1', 'J-12'), ('b2', '2', 'J-3'), ('b3', NULL, 'J10A')
GO
CREATE FUNCTION [dbo].[Fun_GetParseInt](@str nvarchar(100))
RETURNS int
AS
BEGIN
    DECLARE @res nvarchar(100) = ''
    DECLARE @i int = 1
    WHILE @i <= LEN(@str)
    BEGIN
        IF SUBSTRING(@str, @i, 1) LIKE '[0-9]'
            SET @res = @res + SUBSTRING(@str, @i, 1)
        SET @i = @i + 1
    END
    IF @res = '' RETURN 0
    RETURN CONVERT(int, @res)
END
GO
CREATE PROCEDURE [dbo].[SpGetNewCode3]
    @tableName varchar(50),
    @columnName varchar(50),
    @prefix nvarchar(50),
    @returnVal nvarchar(50) OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @sql nvarchar(500), @old nvarchar(50)
    SET @sql = N'SELECT @oldOut = MAX(' + @columnName + N') FROM ' + @tableName + N' WHERE ' + @columnName + N' LIKE @p + ''%'''
    EXEC sp_executesql @sql, N'@p nvarchar(50), @oldOut nvarchar(50) OUTPUT', @p = @prefix, @oldOut = @old OUTPUT
    IF @old IS NULL
        SET @returnVal = @prefix + '001'
    ELSE
        SET @returnVal = @prefix + RIGHT('000' + CAST(CONVERT(int, RIGHT(@old, 3)) + 1 AS varchar(10)), 3)
    RETURN 1
END
GO
CREATE PROC dbo.Proc_UserReport
    @startDate datetime,
    @total decimal(18,2) OUTPUT
AS
    SET NOCOUNT ON
    CREATE TABLE #t (UserId nvarchar(50), UserName nvarchar(50), Seq int, Label nvarchar(100))
    INSERT INTO #t (UserId, UserName, Seq)
    SELECT UserId, UserName, ROW_NUMBER() OVER (ORDER BY UserId) FROM Sys_User WHERE CreateDate >= @startDate
    DECLARE @i int = 1, @n int
    SELECT @n = COUNT(*) FROM #t
    WHILE @i <= @n
    BEGIN
        UPDATE #t SET Label = UserName + '#' + CAST(@i AS varchar(5)) WHERE Seq = @i
        SET @i = @i + 1
    END
    DECLARE @ids TABLE (Id nvarchar(50))
    INSERT INTO @ids SELECT UserId FROM #t
    SELECT @total = SUM(Salary) FROM Sys_User WHERE UserId IN (SELECT Id FROM @ids)
    SELECT UserId, Label FROM #t ORDER BY Seq
    SELECT COUNT(*) AS Cnt FROM @ids
GO
""";

    public StandInFixture()
    {
        var pg = new NpgsqlConnectionStringBuilder(Environment.GetEnvironmentVariable("SGGL_PG")
            ?? "Host=127.0.0.1;Port=15432;Username=postgres;Database=sggl_test");
        using (var admin = new NpgsqlConnection(pg.ConnectionString))
        {
            admin.Open();
            new NpgsqlCommand("DROP DATABASE IF EXISTS sggl_standin_test WITH (FORCE)", admin).ExecuteNonQuery();
            new NpgsqlCommand("CREATE DATABASE sggl_standin_test", admin).ExecuteNonQuery();
        }
        pg.Database = "sggl_standin_test";
        var file = Path.Combine(Path.GetTempPath(), "sggl_standin_schema.sql");
        File.WriteAllText(file, Schema);
        if (global::SqlServer.Session.RunScripts(pg.ConnectionString, new List<string> { file }) != 0)
            throw new InvalidOperationException("schema script failed");
        int port = global::SqlServer.Program.Listen(0, pg.ConnectionString);
        ConnString = "Data Source=127.0.0.1," + port + ";Initial Catalog=SGGL;User ID=sa;Password=sa;Encrypt=false";
    }
}

public class SqlServerStandInTests : IClassFixture<StandInFixture>
{
    readonly string cs;
    public SqlServerStandInTests(StandInFixture f) { cs = f.ConnString; }

    DataTable Fill(string sql, params SqlParameter[] ps)
    {
        using var c = new SqlConnection(cs);
        var cmd = new SqlCommand(sql, c);
        cmd.Parameters.AddRange(ps);
        var dt = new DataTable();
        new SqlDataAdapter(cmd).Fill(dt);
        return dt;
    }

    [Fact]
    public void PageQueryWithConvertStylesIsNullAndDateDiff()
    {
        // shape of src/SES/SSR.aspx.cs
        var dt = Fill(@"select ssr.[SSRId], ssr.[SES_No],
                (CASE WHEN ssr.WorkOrder IS NOT NULL AND ssr.Op IS NOT NULL THEN ssr.WorkOrder + '-' + ssr.Op
                      ELSE (ISNULL(ssr.WorkOrder,'') + ISNULL(ssr.Op,'')) END) AS WorkOrderOp,
                CONVERT(varchar(10),ssr.SubmmisionDate,23) AS SubmmisionDate,
                CONVERT(nvarchar(30),ssr.ReturnDate,20) AS ReturnDate,
                ssr.[IsRetruned],
                (CASE WHEN ssr.ReturnDate IS NOT NULL THEN DATEDIFF(DAY,ssr.SubmmisionDate,ssr.ReturnDate)
                      ELSE DATEDIFF(DAY,ssr.SubmmisionDate,GETDATE()) END) AS NotRetrunDuration,
                u.UserName AS ContractAdmin
            from SSR ssr LEFT JOIN dbo.Sys_User u ON u.UserId = ssr.ContractAdmin
            WHERE 1=1 AND ssr.SES_No LIKE @SES_No AND ISNULL(ssr.IsRetruned, 0) = 1 ORDER BY ssr.SES_No",
            new SqlParameter("@SES_No", "%ses%"));
        Assert.Single(dt.Rows);
        var r = dt.Rows[0];
        Assert.Equal("SSRId", dt.Columns[0].ColumnName);
        Assert.Equal("WO1-10", r["WorkOrderOp"]);
        Assert.Equal("2024-01-10", r["SubmmisionDate"]);
        Assert.Equal("2024-01-15 13:45:10", r["ReturnDate"]);
        Assert.Equal(true, r["IsRetruned"]);
        Assert.Equal(5, r["NotRetrunDuration"]);
        Assert.Equal("张三", r["ContractAdmin"]);
    }

    [Fact]
    public void SelectStarGivesSchemaNamesAndClrTypes()
    {
        var dt = Fill("SELECT * FROM [dbo].[Sys_User] WITH (NOLOCK) WHERE IsPost = 1 OR Salary IS NULL ORDER BY UserId");
        Assert.Equal(new[] { "UserId", "UserName", "IsPost", "Salary", "CreateDate", "Token", "Photo" },
            dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        Assert.Equal(new[] { typeof(string), typeof(string), typeof(bool), typeof(decimal), typeof(DateTime), typeof(Guid), typeof(byte[]) },
            dt.Columns.Cast<DataColumn>().Select(c => c.DataType));
        Assert.Equal(new[] { "u1", "u3" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["UserId"]));
        Assert.Equal(1200.50m, dt.Rows[0]["Salary"]);
        Assert.Equal(new DateTime(2024, 3, 5, 8, 30, 0), dt.Rows[0]["CreateDate"]);
        // string comparisons ignore case, as under the database's CI collation
        Assert.Equal("admin", Fill("SELECT UserName FROM Sys_User WHERE UserName = @n", new SqlParameter("@n", "ADMIN")).Rows[0][0]);
    }

    [Fact]
    public void StuffForXmlPathWithPatIndex()
    {
        // shape of src/HJGL/WeldingManage/TestingReportPrompt.aspx.cs
        var dt = Fill(@"SELECT BatchDetail.BatchDetailId,
                NDTName = STUFF((SELECT ',' + NDT_Code FROM HJGL_BS_NDTType AS B WHERE PATINDEX('%,' + RTRIM(B.NDT_ID) + ',%', ',' + BatchDetail.NDT + ',') > 0
                                 ORDER BY PATINDEX('%,' + RTRIM(B.NDT_ID) + ',%', ',' + BatchDetail.NDT + ',') FOR XML PATH('')), 1, 1,'')
            FROM dbo.HJGL_BO_BatchDetail AS BatchDetail ORDER BY BatchDetail.BatchDetailId");
        Assert.Equal(new object[] { "PT,RT", "UT", DBNull.Value }, dt.Rows.Cast<DataRow>().Select(r => r["NDTName"]));
    }

    [Fact]
    public void ScalarFunctionInOrderByAndCharacterClassLike()
    {
        // shape of src/HJGL/WeldingManage/WeldReportItemEdit.aspx.cs
        var dt = Fill("SELECT jot.JOT_JointNo FROM HJGL_BO_BatchDetail jot ORDER BY CONVERT(INT,dbo.Fun_GetParseInt(jot.JOT_JointNo))");
        Assert.Equal(new[] { "J-3", "J10A", "J-12" }, dt.Rows.Cast<DataRow>().Select(r => (string)r[0]));
    }

    [Fact]
    public void StoredProcedureWithOutputParameterAndReturnValue()
    {
        // BLL.SQLHelper.RunProcNewId("SpGetNewCode3", "dbo.SSR", "SES_No", "SES-")
        using var c = new SqlConnection(cs);
        c.Open();
        var cmd = new SqlCommand("SpGetNewCode3", c) { CommandType = CommandType.StoredProcedure };
        cmd.Parameters.AddWithValue("@tableName", "dbo.SSR");
        cmd.Parameters.AddWithValue("@columnName", "SES_No");
        cmd.Parameters.AddWithValue("@prefix", "SES-");
        var output = cmd.Parameters.Add(new SqlParameter("@returnVal", SqlDbType.NVarChar, 50) { Direction = ParameterDirection.Output });
        var ret = cmd.Parameters.Add(new SqlParameter("@ret", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue });
        cmd.ExecuteNonQuery();
        Assert.Equal("SES-003", output.Value);
        Assert.Equal(1, ret.Value);
    }

    [Fact]
    public void ProcedureWithTempTablesLoopsAndTwoResultSets()
    {
        using var c = new SqlConnection(cs);
        var cmd = new SqlCommand("Proc_UserReport", c) { CommandType = CommandType.StoredProcedure };
        cmd.Parameters.AddWithValue("@startDate", new DateTime(2024, 1, 1));
        var total = cmd.Parameters.Add(new SqlParameter("@total", SqlDbType.Decimal) { Precision = 18, Scale = 2, Direction = ParameterDirection.Output });
        var ds = new DataSet();
        new SqlDataAdapter(cmd).Fill(ds);
        Assert.Equal(2, ds.Tables.Count);
        Assert.Equal(new[] { "张三#1", "李四#2" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["Label"]));
        Assert.Equal(2, ds.Tables[1].Rows[0]["Cnt"]);
        Assert.Equal(2100.50m, total.Value);
    }

    [Fact]
    public void LinqToSqlPagingCountAndExists()
    {
        // the text LINQ to SQL (Sql2008 provider) sends through sp_executesql
        var page = Fill(@"SELECT [t1].[UserId], [t1].[UserName]
FROM (
    SELECT ROW_NUMBER() OVER (ORDER BY [t0].[UserName]) AS [ROW_NUMBER], [t0].[UserId], [t0].[UserName]
    FROM [dbo].[Sys_User] AS [t0]
    WHERE [t0].[UserName] LIKE @p0 ESCAPE '~'
    ) AS [t1]
WHERE [t1].[ROW_NUMBER] BETWEEN @p1 + 1 AND @p1 + @p2
ORDER BY [t1].[ROW_NUMBER]", new SqlParameter("@p0", "%"), new SqlParameter("@p1", 1), new SqlParameter("@p2", 2));
        Assert.Equal(new[] { "张三", "李四" }, page.Rows.Cast<DataRow>().Select(r => (string)r["UserName"]));

        using var c = new SqlConnection(cs);
        c.Open();
        var count = new SqlCommand("SELECT COUNT(*) AS [value]\r\nFROM [dbo].[Sys_User] AS [t0]\r\nWHERE ([t0].[IsPost] = @p0) AND ([t0].[Salary] > @p1)", c);
        count.Parameters.AddWithValue("@p0", true);
        count.Parameters.AddWithValue("@p1", 1000m);
        using (var r = count.ExecuteReader()) { Assert.True(r.Read()); Assert.Equal(1, r.GetInt32(0)); }
        var any = new SqlCommand(@"SELECT
    (CASE
        WHEN EXISTS(
            SELECT NULL AS [EMPTY]
            FROM [dbo].[Sys_User] AS [t0]
            WHERE [t0].[UserId] IN (@p0, @p1)
            ) THEN 1
        ELSE 0
     END) AS [value]", c);
        any.Parameters.AddWithValue("@p0", "x");
        any.Parameters.AddWithValue("@p1", "u2");
        Assert.Equal(1, any.ExecuteScalar());
    }

    [Fact]
    public void LinqToSqlInsertIdentityUpdateWithConcurrencyCheckAndDelete()
    {
        using var c = new SqlConnection(cs);
        c.Open();
        var tx = c.BeginTransaction();
        var ins = new SqlCommand("INSERT INTO [dbo].[Sys_Log]([Msg])\r\nVALUES (@p0)\r\n\r\nSELECT CONVERT(Int,SCOPE_IDENTITY()) AS [value]", c, tx);
        ins.Parameters.AddWithValue("@p0", "first");
        int id = (int)ins.ExecuteScalar();
        tx.Commit();
        DateTime logTime = (DateTime)new SqlCommand("SELECT LogTime FROM Sys_Log WHERE LogId = " + id, c).ExecuteScalar();

        // optimistic concurrency: the WHERE compares every column with its original value
        var upd = new SqlCommand("UPDATE [dbo].[Sys_Log]\r\nSET [Msg] = @p3\r\nWHERE ([LogId] = @p0) AND ([Msg] = @p1) AND ([LogTime] = @p2)", c);
        upd.Parameters.AddWithValue("@p0", id);
        upd.Parameters.AddWithValue("@p1", "first");
        upd.Parameters.AddWithValue("@p2", logTime);
        upd.Parameters.AddWithValue("@p3", "second");
        Assert.Equal(1, upd.ExecuteNonQuery());
        Assert.Equal(0, upd.ExecuteNonQuery()); // original value changed: "Row not found or changed"

        var del = new SqlCommand("DELETE FROM [dbo].[Sys_Log] WHERE ([LogId] = @p0) AND ([Msg] = @p1)", c);
        del.Parameters.AddWithValue("@p0", id);
        del.Parameters.AddWithValue("@p1", "second");
        Assert.Equal(1, del.ExecuteNonQuery());
    }

    [Fact]
    public void TransactionRollbackAndSqlExceptionNumbers()
    {
        using var c = new SqlConnection(cs);
        c.Open();
        var tx = c.BeginTransaction();
        new SqlCommand("UPDATE Sys_User SET UserName = 'changed' WHERE UserId = 'u3'", c, tx).ExecuteNonQuery();
        tx.Rollback();
        Assert.Equal("admin", new SqlCommand("SELECT UserName FROM Sys_User WHERE UserId = 'u3'", c).ExecuteScalar());

        var dup = Assert.Throws<SqlException>(() => new SqlCommand("INSERT INTO Sys_User (UserId) VALUES ('u1')", c).ExecuteNonQuery());
        Assert.Equal(2627, dup.Number);
        var missing = Assert.Throws<SqlException>(() => new SqlCommand("SELECT * FROM NoSuchTable", c).ExecuteScalar());
        Assert.Equal(208, missing.Number);
        Assert.Equal(3, new SqlCommand("SELECT COUNT(*) FROM Sys_User", c).ExecuteScalar());
    }

    [Fact]
    public void StringAndDateBuiltIns()
    {
        var r = Fill(@"SELECT LEN(N'张三 ') AS L, CHARINDEX('b', 'ABC') AS CI, SUBSTRING('SES-001', 5, 3) AS S,
                LEFT('abcdef', 2) + RIGHT('abcdef', 2) AS LR, REPLACE('a-b-c', '-', '') AS R,
                CAST(12 AS nvarchar(10)) + N'个' AS C, CONVERT(varchar(8), CAST('2024-02-29' AS datetime), 112) AS D112,
                DATEADD(month, 1, '2024-01-31') AS NextMonth, DATEPART(weekday, '2024-03-03') AS Wd,
                YEAR(GETDATE()) - YEAR(DATEADD(year, -2, GETDATE())) AS Years, DATEDIFF(month, '2023-12-31', '2024-01-01') AS Months,
                ROUND(2.345, 2) AS Rd, CEILING(2.1) AS Ce, ISNULL(NULL, N'无') AS N, NEWID() AS G").Rows[0];
        Assert.Equal(2, r["L"]);
        Assert.Equal(2, r["CI"]);
        Assert.Equal("001", r["S"]);
        Assert.Equal("abef", r["LR"]);
        Assert.Equal("abc", r["R"]);
        Assert.Equal("12个", r["C"]);
        Assert.Equal("20240229", r["D112"]);
        Assert.Equal(new DateTime(2024, 2, 29), r["NextMonth"]);
        Assert.Equal(1, r["Wd"]);
        Assert.Equal(2, r["Years"]);
        Assert.Equal(1, r["Months"]);
        Assert.Equal(2.35m, r["Rd"]);
        Assert.Equal(3m, r["Ce"]);
        Assert.Equal("无", r["N"]);
        Assert.IsType<Guid>(r["G"]);
    }

    [Fact]
    public void UpdateFromJoinAndBinaryValues()
    {
        using var c = new SqlConnection(cs);
        c.Open();
        var photo = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
        var set = new SqlCommand("UPDATE Sys_User SET Photo = @photo WHERE UserId = @id", c);
        set.Parameters.Add("@photo", SqlDbType.Image).Value = photo;
        set.Parameters.AddWithValue("@id", "u2");
        Assert.Equal(1, set.ExecuteNonQuery());
        Assert.Equal(photo, (byte[])new SqlCommand("SELECT Photo FROM Sys_User WHERE UserId = 'u2'", c).ExecuteScalar());

        var n = new SqlCommand(@"UPDATE ssr SET ssr.Op = u.UserName FROM SSR ssr INNER JOIN Sys_User u ON u.UserId = ssr.ContractAdmin
                                 WHERE ssr.Op IS NULL", c).ExecuteNonQuery();
        Assert.Equal(1, n);
        Assert.Equal("李四", new SqlCommand("SELECT Op FROM SSR WHERE SSRId = 's2'", c).ExecuteScalar());
    }

    [Fact]
    public void DateColumnsCompareWithStrings()
    {
        // shapes of src/Common/MainWeldMat.aspx.cs and src/WeldMat/UsingPlan/UsingPlan.aspx.cs: the string converts to datetime
        using var c = new SqlConnection(cs);
        c.Open();
        var ins = new SqlCommand("INSERT INTO Weld_UsingPlan VALUES (@id, 'w1', @amount, @date, 0)", c);
        foreach (var (id, amount, date) in new[] { ("p1", 2m, DateTime.Today), ("p2", 3m, DateTime.Today), ("p3", 5m, DateTime.Today.AddDays(-1)) })
        {
            ins.Parameters.Clear();
            ins.Parameters.AddWithValue("@id", id);
            ins.Parameters.AddWithValue("@amount", amount);
            ins.Parameters.AddWithValue("@date", date);
            ins.ExecuteNonQuery();
        }
        var today = Fill(@"SELECT v.WeldId, v.PlanAmount FROM
                (SELECT WeldId, SUM(Amount) AS PlanAmount FROM dbo.Weld_UsingPlan
                 WHERE  OrderDate=convert(char(10),GetDate(),120) AND IsCancel=0 GROUP BY WeldId) v");
        Assert.Equal(new[] { 5m }, today.Rows.Cast<DataRow>().Select(r => (decimal)r["PlanAmount"]));
        var overdue = Fill("SELECT p.UsingPlanId FROM dbo.Weld_UsingPlan p WHERE p.OrderDate<CONVERT(char(10),GetDate(),120) AND p.IsCancel=0");
        Assert.Equal(new[] { "p3" }, overdue.Rows.Cast<DataRow>().Select(r => (string)r[0]));
        // a datetime parameter against a string expression, and BETWEEN with strings
        var byDate = Fill("SELECT UsingPlanId FROM Weld_UsingPlan WHERE CONVERT(nvarchar(10), OrderDate, 23) = @d ORDER BY UsingPlanId",
            new SqlParameter("@d", DateTime.Today.AddDays(-1)));
        Assert.Equal(new[] { "p3" }, byDate.Rows.Cast<DataRow>().Select(r => (string)r[0]));
        Assert.Equal(3, new SqlCommand("SELECT COUNT(*) FROM Weld_UsingPlan WHERE OrderDate BETWEEN CONVERT(varchar(10), DATEADD(day, -1, GETDATE()), 23) AND CONVERT(varchar(10), GETDATE(), 23)", c).ExecuteScalar());
    }
}
