<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairItemRecordTrustExtend.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.RepairItemRecordTrustExtend" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>扩拍</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" AllowCellEditing="true" ClicksToEdit="1" EnableCheckBoxSelect="false" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="JOT_JointNo" OnRowDataBound="Grid1_RowDataBound" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="提交" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnCancel" Text="取消委托" Icon="Delete" OnClick="btnCancel_Click" runat="server" />
                        <f:Button ID="btnOut" Text="导出" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnOut_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="50px">
                    <ItemTemplate>
                        <asp:Label ID="labNumber" Text='<%# Container.DataItemIndex + 1 %>' runat="server" />
                        <asp:HiddenField ID="hdBatchDetailId" Value='<%# Bind("BatchDetailId") %>' runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="130px" />
                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="100px" />
                <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" HeaderText="焊接日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="JOT_JointAttribute" DataField="JOT_JointAttribute" HeaderText="焊口属性" Width="70px" />
                <f:CheckBoxField ColumnID="IsTrust" HeaderText="是否扩拍委托" Width="90px" />
                <f:TemplateField ColumnID="JOT_JointNoRepair" HeaderText="对应返修焊口" Width="120px">
                    <ItemTemplate>
                        <asp:Label ID="lbJOT_JointNoRepair" Text='<%# ConvertJointNoRepair(Eval("BatchDetailId")) %>' runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:RenderField ColumnID="NDTName" DataField="NDTName" HeaderText="委托类型" Width="70px" />
                <f:RenderField ColumnID="PointDate" DataField="PointDate" HeaderText="点口日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="ConfirmDate" DataField="ConfirmDate" HeaderText="确认日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                    <Editor>
                        <f:DatePicker ID="txtConfirmDate" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:TemplateField ColumnID="TrustDate" HeaderText="委托日期" Width="90px">
                    <ItemTemplate>
                        <asp:Label ID="lblTrustDate" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="CheckDate" HeaderText="检测日期" Width="90px">
                    <ItemTemplate>
                        <asp:Label ID="lblCheckDate" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:RenderField ColumnID="CheckAddress" DataField="CheckAddress" HeaderText="检测地点" Width="110px">
                    <Editor>
                        <f:TextBox ID="txtCheckAddress" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:TemplateField ColumnID="ProessTypes" HeaderText="热处理类型" Width="110px">
                    <ItemTemplate>
                        <asp:Label ID="lblProessTypes" Text='<%# ConvertProessTypes(Eval("ProessTypes")) %>' runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="HotPass" HeaderText="热处理合格" Width="80px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHotPass" Enabled="false" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="HardPass" HeaderText="硬度合格" Width="70px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHardPass" Enabled="false" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="HotTrust" HeaderText="热处理委托" Width="80px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHotTrust" Enabled="false" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="HotHard" HeaderText="硬度委托" Width="70px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHotHard" Enabled="false" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:RenderField ColumnID="Checker" DataField="Checker" HeaderText="检查人" Width="90px">
                    <Editor>
                        <f:TextBox ID="txtChecker" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="120px">
                    <Editor>
                        <f:TextBox ID="txtRemark" runat="server" />
                    </Editor>
                </f:RenderField>
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
