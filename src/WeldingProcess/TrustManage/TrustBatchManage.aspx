<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TrustBatchManage.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.TrustManage.TrustBatchManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>TrustBatchManage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DatePicker ID="txtTrustDateMonth" runat="server" Label="TrustDateMonth" DateFormatString="yyyy-MM" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpSelectDay" runat="server" Label="SelectDay" />
                <f:TextBox ID="txtSearchCode" runat="server" Label="SearchCode" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" runat="server" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_TreeNodeExpanded" />
                <f:DropDownList ID="drpNDEUnit" runat="server" Label="NDEUnit" />
                <f:DropDownList ID="drpTestStandard" runat="server" Label="TestStandard" />
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
                <f:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
                <f:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" />
                <f:Label ID="txtTrustBatchCode" runat="server" Label="TrustBatchCode" />
                <f:Label ID="txtTrustDate" runat="server" Label="TrustDate" />
                <f:Label ID="txtDetectionTypeCode" runat="server" Label="DetectionTypeCode" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="TrustBatchManage" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="TrustBatchItemId" DataIDField="TrustBatchItemId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="tfNumber">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="InstallationCode" DataField="InstallationCode" FieldType="String" HeaderText="InstallationCode" />
                        <f:RenderField ColumnID="WorkAreaCode" DataField="WorkAreaCode" FieldType="String" HeaderText="WorkAreaCode" />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="JointArea" DataField="JointArea" FieldType="String" HeaderText="JointArea" />
                        <f:RenderField ColumnID="MaterialCode" DataField="MaterialCode" FieldType="String" HeaderText="MaterialCode" />
                        <f:RenderField ColumnID="Size" DataField="Size" FieldType="String" HeaderText="Size" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" FieldType="String" HeaderText="Thickness" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" FieldType="String" HeaderText="WeldTypeCode" />
                        <f:RenderField ColumnID="WelderCode" DataField="WelderCode" FieldType="String" HeaderText="WelderCode" />
                        <f:RenderField ColumnID="WeldingMethodCode" DataField="WeldingMethodCode" FieldType="String" HeaderText="WeldingMethodCode" />
                        <f:RenderField ColumnID="DetectionRateCode" DataField="DetectionRateCode" FieldType="String" HeaderText="DetectionRateCode" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window1_Close" />
        <f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window2_Close" />
    </form>
</body>
</html>
