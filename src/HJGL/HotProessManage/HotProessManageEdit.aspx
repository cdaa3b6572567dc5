<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessManageEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotProessManage.HotProessManageEdit" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>热处理记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:HiddenField ID="hdHotProessId" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:RadioButtonList ID="rblIsPrint" Label="打印状态" runat="server" OnSelectedIndexChanged="rblIsPrint_SelectedIndexChanged" AutoPostBack="true"><f:RadioItem Text="未打印" Value="0" Selected="true" /><f:RadioItem Text="已打印" Value="1" /></f:RadioButtonList>
                <f:Button ID="btnPrint" Text="打印" runat="server" OnClick="btnPrint_Click" />
                <f:Button ID="btnPrintNew" Text="打印(新)" runat="server" OnClick="btnPrintNew_Click" />
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:Label ID="txtHotProessNo" Label="热处理编号" runat="server" />
                <f:TextBox ID="txtUnit" Label="工件名称" runat="server" />
                <f:TextBox ID="txtProessMethod" Label="热处理方法" runat="server" />
                <f:TextBox ID="txtProessEquipment" Label="热处理设备" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HotProessItemId" DataIDField="HotProessItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                        <f:RenderField ColumnID="HotProessTrustId" DataField="HotProessTrustId" HeaderText="HotProessTrustId" Hidden="true" />
                        <f:TemplateField ColumnID="JOT_JointNo" HeaderText="焊口号" Width="100px"><ItemTemplate><asp:Label ID="lbJOT_JointNo" ClientIDMode="AutoID" runat="server" Text='<%# Eval("JOT_JointNo") %>' /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="110px" />
                        <f:TemplateField ColumnID="ProessTypes" HeaderText="热处理类型" Width="120px"><ItemTemplate><asp:Label ID="lbProessTypes" ClientIDMode="AutoID" runat="server" Text='<%# ConvertProessTypes(Eval("ProessTypes")) %>' /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" HeaderText="规格" Width="110px" />
                        <f:RenderField ColumnID="PointCount" DataField="PointCount" HeaderText="点数" Width="70px"><Editor><f:NumberBox ID="nbPointCount" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="RequiredT" DataField="RequiredT" HeaderText="要求温度" Width="90px"><Editor><f:TextBox ID="txtRequiredT" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="ActualT" DataField="ActualT" HeaderText="实际温度" Width="90px"><Editor><f:TextBox ID="txtActualT" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="RequestTime" DataField="RequestTime" HeaderText="要求时间" Width="90px"><Editor><f:TextBox ID="txtRequestTime" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="ActualTime" DataField="ActualTime" HeaderText="实际时间" Width="90px"><Editor><f:TextBox ID="txtActualTime" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="HotProessDate" DataField="HotProessDate" HeaderText="热处理日期" FieldType="Date" Renderer="Date" Width="110px"><Editor><f:DatePicker ID="txtHotProessDate" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="RecordChartNo" DataField="RecordChartNo" HeaderText="记录曲线图编号" Width="110px"><Editor><f:TextBox ID="txtRecordChartNo" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="100px"><Editor><f:TextBox ID="txtRemark" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="HardnessReportNo" DataField="HardnessReportNo" HeaderText="HardnessReportNo" Width="110px" />
                        <f:RenderField ColumnID="PrintDate" DataField="PrintDate" HeaderText="PrintDate" FieldType="Date" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpIsoNo" Label="管线号" runat="server" OnSelectedIndexChanged="TextBox_TextChanged" AutoPostBack="true" DataTextField="ISO_IsoNo" DataValueField="ISO_ID" />
                <f:TextBox ID="txtSearchNo" Label="委托单号" runat="server" OnTextChanged="TextBox2_TextChanged" AutoPostBack="true" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:Button ID="btnCopy" Text="复制" runat="server" OnClick="btnCopy_Click" />
                <f:Button ID="ckSelect" Text="选择焊缝" runat="server" OnClick="ckSelect_Click" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar5" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar3" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="Window4" Title="Window4" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="Window3" Title="Window3" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window3_Close" />
        <f:Menu ID="Menu1" runat="server"><Items><f:MenuButton ID="btnAdd" Text="新增" runat="server" OnClick="btnAdd_Click" /><f:MenuButton ID="btnDelete" Text="删除" runat="server" OnClick="btnDelete_Click" /></Items></f:Menu>
    </form>
</body>
</html>
