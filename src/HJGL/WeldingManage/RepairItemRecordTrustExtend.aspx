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
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="@KEY@" DataIDField="@KEY@" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="@KEY@" OnRowDataBound="Grid1_RowDataBound" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnCancel" Text="取消" OnClick="btnCancel_Click" runat="server" />
                        <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                        <f:DatePicker ID="txtConfirmDate" Label="txtConfirmDate" runat="server" />
                        <f:TextBox ID="txtCheckAddress" Label="txtCheckAddress" runat="server" />
                        <f:TextBox ID="txtChecker" Label="txtChecker" runat="server" />
                        <f:TextBox ID="txtRemark" Label="txtRemark" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                @COLUMNS@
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
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
