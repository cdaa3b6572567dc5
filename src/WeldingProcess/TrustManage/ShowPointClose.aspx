<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShowPointClose.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.TrustManage.ShowPointClose" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ShowPointClose</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="ShowPointClose" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PointBatchItemId" DataIDField="PointBatchItemId" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="PointState" DataField="PointState" FieldType="String" HeaderText="PointState" />
                        <f:RenderField ColumnID="PointDate" DataField="PointDate" FieldType="String" HeaderText="PointDate" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnAccept" runat="server" Text="Accept" OnClick="btnAccept_Click" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
