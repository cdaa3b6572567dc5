<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EvaluationUpload.aspx.cs" Inherits="FineUIPro.Web.Evaluation.EvaluationUpload" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>EvaluationUpload</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="true" Layout="VBox">
<Items>
<f:HiddenField ID="hidFo" runat="server" />
<f:HiddenField ID="hidIsEvaluateType" runat="server" />
<f:Form ID="Form2" runat="server" ShowHeader="false">
<Toolbars>
<f:Toolbar ID="Toolbar1" runat="server"><Items>
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:Button ID="btnSubmit" Text="Submit" runat="server" OnClick="btnSubmit_Click" />
</Items></f:Toolbar>
</Toolbars>
<Items>
<f:FileUpload ID="foFile" runat="server" Label="File" />
<f:DropDownList ID="ddlType" runat="server" Label="Type"><f:ListItem Text="NCR" Value="NCR" /><f:ListItem Text="合同约谈" Value="合同约谈" /><f:ListItem Text="停工整改报告" Value="停工整改报告" /><f:ListItem Text="Other" Value="Other" /></f:DropDownList>
<f:TextBox ID="txtRemark" runat="server" Label="Remark" />
</Items>
</f:Form>
<f:Grid ID="Grid1" runat="server" DataKeyNames="FileId" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" OnRowCommand="Grid1_RowCommand" ShowHeader="false" EnableColumnLines="true">
<Columns>
<f:RowNumberField />
<f:HyperLinkField HeaderText="File" DataTextField="FileName" DataNavigateUrlFields="FileUrl" DataNavigateUrlFormatString="../{0}" Target="_blank" Width="250px" />
<f:RenderField ColumnID="FileType" DataField="FileType" HeaderText="Type" Width="110px" />
<f:RenderField ColumnID="UploadUser" DataField="UploadUser" HeaderText="Uploaded by" Width="110px" />
<f:RenderField ColumnID="UploadDate" DataField="UploadDate" HeaderText="Uploaded" Width="140px" />
<f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="200px" />
<f:LinkButtonField HeaderText="Delete" Text="Delete" CommandName="Delete" ConfirmText="Delete this file?" Width="70px" />
</Columns>
</f:Grid>
</Items>
</f:Panel>
    </form>
</body>
</html>
