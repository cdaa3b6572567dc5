<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SafetyPerformance.aspx.cs" Inherits="FineUIPro.Web.Evaluation.SafetyPerformance" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SafetyPerformance</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:Grid ID="Grid1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar2" runat="server"><Items>
<f:DatePicker ID="txtYears" runat="server" OnTextChanged="txtYears_TextChanged" AutoPostBack="true" />
<f:ToolbarFill ID="ToolbarFill2" runat="server" />
</Items></f:Toolbar>
</Toolbars>
<Columns>

</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
<f:ToolbarText ID="ToolbarText1" runat="server" />
<f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
<f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" />
</f:DropDownList>
</PageItems>
</f:Grid>
<f:SimpleForm ID="SimpleForm1" runat="server" ShowHeader="false">
<Items>
<f:HiddenField ID="hfFormID" runat="server" />
</Items>
</f:SimpleForm>
<f:Form ID="FormT" runat="server" ShowHeader="false">
<Toolbars>
<f:Toolbar ID="Toolbar1" runat="server"><Items>
<f:Button ID="btnNew" Text="New" runat="server" />
<f:Button ID="btnDelete" Text="Delete" runat="server" OnClick="btnDelete_Click" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
</Items></f:Toolbar>
</Toolbars>
<Items>
<f:DatePicker ID="dateYear" runat="server" />
<f:DropDownList ID="drpYearPrize" runat="server" OnSelectedIndexChanged="drpYearPrize_OnSelectedIndexChanged" AutoPostBack="true" />
<f:NumberBox ID="numBonus" runat="server" />
<f:DropDownList ID="drpContractor" runat="server" />
</Items>
</f:Form>
</Items>
</f:Panel>
<f:Menu ID="Menu1" runat="server"><Items>
<f:MenuButton ID="btnMenuEdit" runat="server" EnablePostBack="true" OnClick="btnMenuEdit_Click" />
<f:MenuButton ID="btnMenuDelete" runat="server" EnablePostBack="true" OnClick="btnMenuDelete_Click" />
</Items></f:Menu>
    </form>
</body>
</html>
