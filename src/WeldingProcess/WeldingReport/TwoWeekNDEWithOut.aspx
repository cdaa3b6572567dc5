<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TwoWeekNDEWithOut.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.TwoWeekNDEWithOut" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>TwoWeekNDEWithOut</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="TwoWeekNDEWithOut" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="TrustBatchItemId" DataIDField="TrustBatchItemId" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:TemplateField ColumnID="tfNumber" HeaderText="tfNumber">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="TrustBatchCode" DataField="TrustBatchCode" FieldType="String" HeaderText="TrustBatchCode" />
                        <f:RenderField ColumnID="TrustDate" DataField="TrustDate" FieldType="String" HeaderText="TrustDate" />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="DetectionTypeCode" DataField="DetectionTypeCode" FieldType="String" HeaderText="DetectionTypeCode" />
                    </Columns>
                </f:Grid>
                <f:DatePicker ID="txtDate" runat="server" Label="Date" />
                <f:Button ID="BtnAnalyse" runat="server" Text="BtnAnalyse" OnClick="BtnAnalyse_Click" />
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
