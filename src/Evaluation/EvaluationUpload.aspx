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
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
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
<f:FileUpload ID="foFile" runat="server" />
<f:DropDownList ID="ddlType" runat="server" />
<f:TextBox ID="txtRemark" runat="server" />
</Items>
</f:Form>
<f:Grid ID="Grid1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" OnRowCommand="Grid1_RowCommand" ShowHeader="false" EnableColumnLines="true">
<Columns>

</Columns>
</f:Grid>
</Items>
</f:Panel>
    </form>
</body>
</html>
