<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldInspectionCheckRecordItem.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingReport.WeldInspectionCheckRecordItem" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldInspectionCheckRecordItem</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:RegionPanel ID="RegionPanel1" runat="server" />
        <f:Region ID="Region2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server">
            <Items>
                <f:DropDownList ID="drpIsoId" Label="管线" EnableMultiSelect="true" OnSelectedIndexChanged="Text_TextChanged" AutoPostBack="true" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                <f:Button ID="btnPrintNew" Text="打印(新)" OnClick="btnPrintNew_Click" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="BatchDetailId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
            <Columns>
                <f:RenderField ColumnID="BatchDetailId" DataField="BatchDetailId" SortField="BatchDetailId" HeaderText="BatchDetailId" Width="110px" />
                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" SortField="JOT_JointDesc" HeaderText="规格" Width="110px" />
                <f:RenderField ColumnID="WelderCode" DataField="WelderCode" SortField="WelderCode" HeaderText="WelderCode" Width="110px" />
                <f:RenderField ColumnID="VICheckDate" DataField="VICheckDate" SortField="VICheckDate" HeaderText="VICheckDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="CheckResult" DataField="CheckResult" SortField="CheckResult" HeaderText="CheckResult" Width="110px" />
                <f:RenderField ColumnID="Checker" DataField="Checker" SortField="Checker" HeaderText="Checker" Width="110px" />
                <f:TemplateField ColumnID="tflabNumber" HeaderText="labNumber" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="labNumber" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
            </Columns>
            <PageItems>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </PageItems>
        </f:Grid>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
