<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairItemRecordTrustExtend.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.RepairItemRecordTrustExtend" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RepairItemRecordTrustExtend</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="BatchDetailId" OnRowDataBound="Grid1_RowDataBound" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnCancel" Text="取消" OnClick="btnCancel_Click" runat="server" />
                        <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="BatchDetailId" DataField="BatchDetailId" SortField="BatchDetailId" HeaderText="BatchDetailId" Width="110px" />
                <f:RenderField ColumnID="BatchId" DataField="BatchId" SortField="BatchId" HeaderText="BatchId" Width="110px" />
                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Width="110px" />
                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="110px" />
                <f:RenderField ColumnID="NDT" DataField="NDT" SortField="NDT" HeaderText="NDT" Width="110px" />
                <f:RenderField ColumnID="PointType" DataField="PointType" SortField="PointType" HeaderText="PointType" Width="110px" />
                <f:RenderField ColumnID="PointDate" DataField="PointDate" SortField="PointDate" HeaderText="PointDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="JOT_JointNo" Width="110px" />
                <f:RenderField ColumnID="NDTName" DataField="NDTName" SortField="NDTName" HeaderText="NDTName" Width="110px" />
                <f:TemplateField ColumnID="tflabNumber" HeaderText="labNumber" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="labNumber" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="tflbJOT_JointNoRepair" HeaderText="lbJOT_JointNoRepair" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="lbJOT_JointNoRepair" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:RenderField ColumnID="txtConfirmDate" DataField="txtConfirmDate" HeaderText="txtConfirmDate" Width="100px">
                    <Editor>
                        <f:DatePicker ID="txtConfirmDate" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:TemplateField ColumnID="tflblTrustDate" HeaderText="lblTrustDate" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="lblTrustDate" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="tflblCheckDate" HeaderText="lblCheckDate" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="lblCheckDate" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:RenderField ColumnID="txtCheckAddress" DataField="txtCheckAddress" HeaderText="txtCheckAddress" Width="100px">
                    <Editor>
                        <f:TextBox ID="txtCheckAddress" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:TemplateField ColumnID="tflblProessTypes" HeaderText="lblProessTypes" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="lblProessTypes" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="tfhdBatchDetailId" HeaderText="hdBatchDetailId" Width="100px">
                    <ItemTemplate>
                        <asp:HiddenField ID="hdBatchDetailId" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="tfcbHotPass" HeaderText="cbHotPass" Width="100px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHotPass" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="tfcbHardPass" HeaderText="cbHardPass" Width="100px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHardPass" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="tfcbHotTrust" HeaderText="cbHotTrust" Width="100px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHotTrust" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:TemplateField ColumnID="tfcbHotHard" HeaderText="cbHotHard" Width="100px">
                    <ItemTemplate>
                        <asp:CheckBox ID="cbHotHard" runat="server" />
                    </ItemTemplate>
                </f:TemplateField>
                <f:RenderField ColumnID="txtChecker" DataField="txtChecker" HeaderText="txtChecker" Width="100px">
                    <Editor>
                        <f:TextBox ID="txtChecker" runat="server" />
                    </Editor>
                </f:RenderField>
                <f:RenderField ColumnID="txtRemark" DataField="txtRemark" HeaderText="txtRemark" Width="100px">
                    <Editor>
                        <f:TextBox ID="txtRemark" runat="server" />
                    </Editor>
                </f:RenderField>
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
