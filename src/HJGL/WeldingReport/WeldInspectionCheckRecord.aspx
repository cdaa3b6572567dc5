<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldInspectionCheckRecord.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingReport.WeldInspectionCheckRecord" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldInspectionCheckRecord</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ProjectId,NDTR_ID,JOTY_Group" DataIDField="ProjectId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="ProjectId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:Label ID="Label1" runat="server" />
                        <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="Text_TextChanged" AutoPostBack="true" runat="server" />
                        <f:DropDownList ID="drpJointType" Label="焊缝类型" OnSelectedIndexChanged="Text_TextChanged" AutoPostBack="true" runat="server" />
                        <f:DatePicker ID="txtStartDate" Label="开始日期" OnDateSelect="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:DatePicker ID="txtEndDate" Label="结束日期" OnDateSelect="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="BtnSelect" Text="查询" OnClick="BtnSelect_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" SortField="ProjectName" HeaderText="ProjectName" Width="110px" />
                <f:RenderField ColumnID="JointType" DataField="JointType" SortField="JointType" HeaderText="JointType" Width="110px" />
                <f:RenderField ColumnID="VICheckDate" DataField="VICheckDate" SortField="VICheckDate" HeaderText="VICheckDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="NDTR_Name" DataField="NDTR_Name" SortField="NDTR_Name" HeaderText="检测比例" Width="110px" />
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
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" OnClose="Window1_Close" />
    </form>
</body>
</html>
