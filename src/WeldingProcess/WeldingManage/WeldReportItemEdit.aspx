<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportItemEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.WeldReportItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReportItemEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" />
                <f:Button ID="btnQuery" runat="server" Text="Query" OnClick="btnQuery_Click" />
                <f:Tree ID="tvControlItem" runat="server" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_TreeNodeExpanded" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="WeldReportItemEdit" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="WeldJointId" DataIDField="WeldJointId" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" FieldType="String" HeaderText="WeldTypeCode" />
                        <f:RenderField ColumnID="JointAttribute" DataField="JointAttribute" FieldType="String" HeaderText="JointAttribute" />
                        <f:RenderField ColumnID="Size" DataField="Size" FieldType="String" HeaderText="Size" />
                        <f:RenderField ColumnID="Dia" DataField="Dia" FieldType="String" HeaderText="Dia" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" FieldType="String" HeaderText="Thickness" />
                        <f:RenderField ColumnID="Material1Code" DataField="Material1Code" FieldType="String" HeaderText="Material1Code" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpWeldType" runat="server" Label="WeldType" AutoPostBack="true" OnSelectedIndexChanged="drpWeldType_OnSelectedIndexChanged">
                    <f:ListItem Text="焊口" Value="0" Selected="true" />
                    <f:ListItem Text="SOB" Value="1" />
                </f:DropDownList>
                <f:DropDownList ID="drpCoverWelderId" runat="server" Label="CoverWelderId" AutoPostBack="true" OnSelectedIndexChanged="drpCoverWelderId_OnSelectedIndexChanged" />
                <f:DropDownList ID="drpBackingWelderId" runat="server" Label="BackingWelderId" />
                <f:Button ID="btnAccept" runat="server" Text="Accept" OnClick="btnAccept_Click" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
