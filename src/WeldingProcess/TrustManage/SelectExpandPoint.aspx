<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectExpandPoint.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.TrustManage.SelectExpandPoint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SelectExpandPoint</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="SelectExpandPoint" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PointBatchItemId" DataIDField="PointBatchItemId">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="PointState" DataField="PointState" FieldType="String" HeaderText="PointState" />
                        <f:RenderField ColumnID="WeldingDate" DataField="WeldingDate" FieldType="String" HeaderText="WeldingDate" />
                    </Columns>
                </f:Grid>
                <f:Label ID="lbTitle" runat="server" Label="Title" />
                <f:DropDownList ID="drpPointBatch" runat="server" Label="PointBatch" OnSelectedIndexChanged="drpPointBatch_OnSelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpPointBatchItem" runat="server" Label="PointBatchItem" OnSelectedIndexChanged="drpPointBatchItem_OnSelectedIndexChanged" AutoPostBack="true" />
                <f:Button ID="btnAccept" runat="server" Text="Accept" OnClick="btnAccept_Click" />
                <f:TextBox ID="txtMark" runat="server" Label="Mark" EnableBlurEvent="true" OnBlur="txtMark_OnBlur" />
                <f:TextBox ID="txtTrustCode" runat="server" Label="TrustCode" />
                <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
