<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TrustManageItemEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.TrustManage.TrustManageItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>委托单</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="提交" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:SimpleForm ID="SimpleForm1" ShowBorder="false" ShowHeader="false" LabelWidth="110px" LabelAlign="Right" runat="server">
                    <Items>
                        <f:Label ID="lblCH_TrustCode" Label="委托单号" runat="server" />
                        <f:Label ID="lblCH_TrustUnit" Label="委托单位" runat="server" />
                        <f:Label ID="lblInstallationName" Label="装置" runat="server" />
                        <f:HiddenField ID="hdCH_TrustUnitId" runat="server" />
                        <f:HiddenField ID="hdCH_InstallationId" runat="server" />
                        <f:Label ID="lblCH_TrustDate" Label="委托日期" runat="server" />
                        <f:Label ID="txtCH_TrustType" Label="委托类型" runat="server" />
                        <f:Label ID="lblCH_TrustMan" Label="委托人" runat="server" />
                        <f:Label ID="lblCH_NDTMethod" Label="检测方法" runat="server" />
                        <f:Label ID="lblCH_NDTRate" Label="检测比例" runat="server" />
                        <f:DropDownList ID="drpCH_AcceptGrade" Label="合格等级" runat="server" />
                        <f:DropDownList ID="drpCH_NDTCriteria" Label="检测标准" runat="server" />
                        <f:DropDownList ID="drpCH_CheckUnit" Label="检测单位" ShowRedStar="true" runat="server" />
                        <f:DropDownList ID="drpCH_SlopeType" Label="坡口形式" runat="server" />
                        <f:DropDownList ID="drpCH_WeldMethod" Label="焊接方法" runat="server" />
                        <f:TextBox ID="txtCH_Remark" Label="备注" runat="server" />
                    </Items>
                </f:SimpleForm>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" AllowCellEditing="true" ClicksToEdit="1" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="批号" Width="120px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="140px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                        <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="80px" />
                        <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="80px" />
                        <f:RenderField ColumnID="WLO_Code" DataField="WLO_Code" HeaderText="焊接位置" Width="80px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="100px" />
                        <f:RenderField ColumnID="CH_CheckMethod" DataField="CH_CheckMethod" HeaderText="检测方法" Width="90px" />
                        <f:RenderField ColumnID="CH_CheckResult" DataField="CH_CheckResult" HeaderText="检测结果" Width="90px" />
                        <f:RenderField ColumnID="CH_RepairLocation" DataField="CH_RepairLocation" HeaderText="返修位置" Width="90px" />
                        <f:RenderField ColumnID="CH_Remark" DataField="CH_Remark" HeaderText="备注" Width="180px">
                            <Editor>
                                <f:TextBox ID="txtRemark" runat="server" />
                            </Editor>
                        </f:RenderField>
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
            </Items>
        </f:Panel>
    </form>
</body>
</html>
