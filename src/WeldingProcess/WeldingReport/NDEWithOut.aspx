<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NDEWithOut.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.NDEWithOut" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>NDEWithOut</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="NDEWithOut" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PointBatchItemId" DataIDField="PointBatchItemId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="tfNumber">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="PointBatchCode" DataField="PointBatchCode" FieldType="String" HeaderText="PointBatchCode" />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="DetectionTypeCode" DataField="DetectionTypeCode" FieldType="String" HeaderText="DetectionTypeCode" />
                        <f:RenderField ColumnID="PointDate" DataField="PointDate" FieldType="String" HeaderText="PointDate" />
                        <f:RenderField ColumnID="WeldingDate" DataField="WeldingDate" FieldType="String" HeaderText="WeldingDate" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpInstallationId" runat="server" Label="InstallationId" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
