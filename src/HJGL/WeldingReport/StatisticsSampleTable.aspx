<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StatisticsSampleTable.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingReport.StatisticsSampleTable" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StatisticsSampleTable</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:RegionPanel ID="RegionPanel1" runat="server" />
        <f:Region ID="Region1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpProject" Label="项目" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpWelded" Label="焊接状态" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpNdtType" Label="检测类型" OnSelectedIndexChanged="drpNdtType_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpState" Label="检测结果" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:CheckBox ID="ckbHotPress" Text="热处理" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="Label1" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Button ID="BtnAnalyse" Text="统计" OnClick="BtnAnalyse_Click" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Region ID="Region2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="JOT_ID" DataIDField="JOT_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_ID" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
            <Columns>
                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Hidden="true" Width="110px" />
                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" SortField="JOT_JointDesc" HeaderText="规格" Width="110px" />
                <f:RenderField ColumnID="WeldedState" DataField="WeldedState" SortField="WeldedState" HeaderText="WeldedState" Width="110px" />
                <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="焊接日期" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="IsHotPress" DataField="IsHotPress" SortField="IsHotPress" HeaderText="IsHotPress" Width="110px" />
                <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" SortField="NDT_Code" HeaderText="检测方法" Width="110px" />
                <f:RenderField ColumnID="CheckResult" DataField="CheckResult" SortField="CheckResult" HeaderText="CheckResult" Width="110px" />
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
    </form>
</body>
</html>
