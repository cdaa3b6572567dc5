<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairResultManage.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.RepairResultManage" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修结果</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:TextBox ID="txtBatchCode" Label="批号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpNdtType" Label="检测方法" runat="server" OnSelectedIndexChanged="drpNdtType_OnSelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpState" Label="检测结果" runat="server" OnSelectedIndexChanged="drpState_OnSelectedIndexChanged" AutoPostBack="true" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:CheckBox ID="ckbIsExp" Text="扩透" runat="server" OnCheckedChanged="ckbIsExp_OnCheckedChanged" AutoPostBack="true" />
                <f:CheckBox ID="ckbIsFilm" Text="返修片" runat="server" OnCheckedChanged="ckbIsFilm_OnCheckedChanged" AutoPostBack="true" />
                <f:ToolbarFill ID="ToolbarFill3" runat="server" />
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:Button ID="btnSee" Text="查看" runat="server" OnClick="btnSee_Click" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_RepairItemId" DataIDField="CH_RepairItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound">
                    <Columns>
                        <f:RenderField ColumnID="CH_RepairItemId" DataField="CH_RepairItemId" HeaderText="CH_RepairItemId" Hidden="true" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="110px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="RepairMark" Width="110px" />
                        <f:RenderField ColumnID="NDT" DataField="NDT" HeaderText="NDT" Width="110px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="110px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="110px" />
                        <f:RenderField ColumnID="PointType" DataField="PointType" HeaderText="PointType" Width="110px" />
                        <f:RenderField ColumnID="ShootMan" DataField="ShootMan" HeaderText="ShootMan" Width="110px" />
                        <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="EquipmentName" Width="110px" />
                        <f:RenderField ColumnID="CheckAddress" DataField="CheckAddress" HeaderText="CheckAddress" Width="110px" />
                        <f:RenderField ColumnID="Checker" DataField="Checker" HeaderText="Checker" Width="110px" />
                        <f:TemplateField ColumnID="CheckState" HeaderText="CheckState" Width="160px"><ItemTemplate><asp:RadioButtonList ID="cblCheckState" ClientIDMode="AutoID" RepeatDirection="Horizontal" runat="server"><asp:ListItem Text="合格" Value="2" /><asp:ListItem Text="不合格" Value="4" /></asp:RadioButtonList></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="FeedbackMan" DataField="FeedbackMan" HeaderText="反馈人" Width="100px"><Editor><f:TextBox ID="TextBox1" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="States" DataField="States" HeaderText="States" Width="110px" />
                        <f:RenderField ColumnID="FeedbackDate" DataField="FeedbackDate" HeaderText="反馈日期" FieldType="Date" Renderer="Date" Width="110px"><Editor><f:DatePicker ID="DatePicker1" runat="server" /></Editor></f:RenderField>
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
                <f:ToolbarText ID="ToolbarText2" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                <f:Button ID="btnMenuQualityRating" Text="质量评定" OnClick="btnMenuQualityRating_Click" runat="server" />
                <f:Button ID="btnMenuRepairNotice" Text="返修通知" OnClick="btnMenuRepairNotice_Click" runat="server" />
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Panel ID="panel2" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar3" runat="server" />
        <f:Toolbar ID="Toolbar4" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
