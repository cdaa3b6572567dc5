using Xunit;

namespace Sggl.Tests.BaseInfo;

/// <summary>The grid and form of a page across postbacks: paging, the data keys of the page shown, row selection,
/// and the required field that a validating button checks on the server before its handler runs.</summary>
public class GridStateTests
{
    [Fact]
    public async Task ActTypeGridPagesSelectsByKeyAndSaveChecksTheRequiredName()
    {
        string tag = "ZZ" + Guid.NewGuid().ToString("N")[..6];
        for (int i = 0; i < 16; i++)
            SysManage.Admin.Sql("INSERT INTO Base_ActType (ActTypeId, ActType, Remark) VALUES (@id, @name, @remark)",
                ("@id", Guid.NewGuid().ToString()), ("@name", $"{tag}-{i:00}"), ("@remark", "row " + i));
        int count = (int)SysManage.Admin.Sql("SELECT COUNT(*) FROM Base_ActType")!;
        int last = (count - 1) / 15;

        var crud = await BaseInfoCrud.Open("ActType");
        var page = await crud.PostTo(crud.GridUniqueId(), "Page$" + last);
        Assert.True(crud.RowIndexOf($"{tag}-15") >= 0, page.Text);
        Assert.True(crud.RowIndexOf($"{tag}-00") < 0, page.Text);

        page = await crud.SelectRow($"{tag}-15");
        Assert.Equal($"{tag}-15", page.Value("txtActType"));
        Assert.Equal("row 15", page.Value("txtRemark"));

        page = await crud.Click("btnSave", new Dictionary<string, string> { ["txtActType"] = "" });
        Assert.DoesNotContain("Save Successfully!", page.Html);
        page = await crud.PostTo(crud.GridUniqueId(), "Page$" + last);
        Assert.True(crud.RowIndexOf($"{tag}-15") >= 0, page.Text);

        SysManage.Admin.Sql("DELETE FROM Base_ActType WHERE ActType LIKE @tag", ("@tag", tag + "%"));
    }
}
