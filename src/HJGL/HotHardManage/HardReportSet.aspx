<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardReportSet.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotHardManage.HardReportSet" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>生成硬度检测报告</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HardTestReportItemOneId,HardTestReportItemTwoId,HardTestReportItemThreeId,JOT_ID" DataIDField="HardTestReportItemOneId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="110px" />
                        <f:RenderField ColumnID="TestPart" DataField="TestPart" HeaderText="TestPart" Width="110px" />
                        <f:RenderField ColumnID="HardNessValue1" DataField="HardNessValue1" HeaderText="HardNessValue1" Width="110px"><Editor><f:NumberBox ID="edHardNessValue1" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="HardNessValue2" DataField="HardNessValue2" HeaderText="HardNessValue2" Width="110px"><Editor><f:NumberBox ID="edHardNessValue2" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="HardNessValue3" DataField="HardNessValue3" HeaderText="HardNessValue3" Width="110px"><Editor><f:NumberBox ID="edHardNessValue3" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px"><Editor><f:TextBox ID="edRemark" runat="server" /></Editor></f:RenderField>
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                <f:DropDownList ID="drpIsoNo" Label="管线号" runat="server" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true" DataTextField="ISO_IsoNo" DataValueField="ISO_ID" />
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:DatePicker ID="txtCheckDate" Label="检测日期" runat="server" />
                <f:Button ID="btnGenerating" Text="生成报告" OnClick="btnGenerating_Click" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
