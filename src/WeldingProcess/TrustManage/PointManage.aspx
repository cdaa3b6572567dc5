<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PointManage.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.TrustManage.PointManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PointManage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownList ID="drpState" runat="server" Label="State" OnSelectedIndexChanged="Tree_TextChanged" AutoPostBack="true"><f:ListItem Text="全部" Value="1" Selected="true" /><f:ListItem Text="未关闭批" Value="2" /><f:ListItem Text="已关闭批" Value="3" /><f:ListItem Text="未结束批" Value="4" /><f:ListItem Text="已结束批" Value="5" /></f:DropDownList>
                <f:DropDownList ID="drpTrust" runat="server" Label="Trust" OnSelectedIndexChanged="Tree_TextChanged" AutoPostBack="true"><f:ListItem Text="全部" Value="1" Selected="true" /><f:ListItem Text="未委托" Value="2" /><f:ListItem Text="已委托" Value="3" /><f:ListItem Text="已检测" Value="4" /></f:DropDownList>
                <f:TextBox ID="txtWelderCode" runat="server" Label="WelderCode" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtPointBatchCode" runat="server" Label="PointBatchCode" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:DatePicker ID="txtJotDate" runat="server" Label="JotDate" OnTextChanged="Tree_TextChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" runat="server" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_TreeNodeExpanded" />
                <f:Button ID="btnGenerate" runat="server" Text="Generate" OnClick="btnGenerate_Click" />
                <f:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
                <f:Button ID="btnClose" runat="server" Text="Close" OnClick="btnClose_Click" />
                <f:Button ID="btnOpenResetPoint" runat="server" Text="OpenResetPoint" OnClick="btnOpenResetPoint_Click" />
                <f:Button ID="btnClear" runat="server" Text="Clear" OnClick="btnClear_Click" />
                <f:Button ID="btnSelectExpandPoint" runat="server" Text="SelectExpandPoint" OnClick="btnSelectExpandPoint_Click" />
                <f:Label ID="txtStartDate" runat="server" Label="StartDate" />
                <f:Label ID="txtEndDate" runat="server" Label="EndDate" />
                <f:Label ID="txtState" runat="server" Label="State" />
                <f:Label ID="txtClearDate" runat="server" Label="ClearDate" />
                <f:Label ID="txtClearState" runat="server" Label="ClearState" />
                <f:Label ID="Label1" runat="server" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="PointManage" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PointBatchItemId" DataIDField="PointBatchItemId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="WorkAreaCode" DataField="WorkAreaCode" FieldType="String" HeaderText="WorkAreaCode" />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="PointState" DataField="PointState" FieldType="String" HeaderText="PointState" />
                        <f:RenderField ColumnID="PointDate" DataField="PointDate" FieldType="String" HeaderText="PointDate" />
                        <f:RenderField ColumnID="RepairDate" DataField="RepairDate" FieldType="String" HeaderText="RepairDate" />
                        <f:RenderField ColumnID="CutDate" DataField="CutDate" FieldType="String" HeaderText="CutDate" />
                        <f:RenderField ColumnID="MaterialCode" DataField="MaterialCode" FieldType="String" HeaderText="MaterialCode" />
                        <f:RenderField ColumnID="JointArea" DataField="JointArea" FieldType="String" HeaderText="JointArea" />
                        <f:RenderField ColumnID="Size" DataField="Size" FieldType="String" HeaderText="Size" />
                        <f:RenderField ColumnID="WeldingDate" DataField="WeldingDate" FieldType="String" HeaderText="WeldingDate" />
                        <f:RenderField ColumnID="PipingClassName" DataField="PipingClassName" FieldType="String" HeaderText="PipingClassName" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" FieldType="String" HeaderText="Remark" />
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
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnCancel" runat="server" Text="Cancel" EnablePostBack="true" OnClick="btnCancel_Click" />
                <f:MenuButton ID="btnCut" runat="server" Text="Cut" EnablePostBack="true" OnClick="btnCut_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
