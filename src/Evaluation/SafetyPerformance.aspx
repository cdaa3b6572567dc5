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
<f:Grid ID="Grid1" runat="server" DataKeyNames="SafetyPerformanceId" DataIDField="SafetyPerformanceId" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar2" runat="server"><Items>
<f:DatePicker ID="txtYears" runat="server" Label="Year" DateFormatString="yyyy" OnTextChanged="txtYears_TextChanged" AutoPostBack="true" />
<f:ToolbarFill ID="ToolbarFill2" runat="server" />
</Items></f:Toolbar>
</Toolbars>
<Columns>
<f:RowNumberField />
<f:RenderField ColumnID="Years" DataField="Years" SortField="Years" HeaderText="Year" Width="80px" />
<f:RenderField ColumnID="Contractor" DataField="Contractor" SortField="Contractor" HeaderText="Contractor" Width="250px" />
<f:RenderField ColumnID="YearPrize" DataField="YearPrize" SortField="YearPrize" HeaderText="Prize" Width="100px" />
<f:RenderField ColumnID="Bonus" DataField="Bonus" SortField="Bonus" HeaderText="Bonus" Width="80px" />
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
<f:Button ID="btnNew" Text="New" runat="server" EnablePostBack="false" OnClientClick="onNewButtonClick();" />
<f:Button ID="btnDelete" Text="Delete" runat="server" ConfirmText="Delete this record?" OnClick="btnDelete_Click" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
</Items></f:Toolbar>
</Toolbars>
<Items>
<f:DatePicker ID="dateYear" runat="server" Label="Year" DateFormatString="yyyy" />
<f:DropDownList ID="drpYearPrize" runat="server" Label="Prize" OnSelectedIndexChanged="drpYearPrize_OnSelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="- 请选择 -" Value="0" /><f:ListItem Text="一等奖" Value="一等奖" /><f:ListItem Text="二等奖" Value="二等奖" /><f:ListItem Text="三等奖" Value="三等奖" /></f:DropDownList>
<f:NumberBox ID="numBonus" runat="server" Label="Bonus" />
<f:DropDownList ID="drpContractor" runat="server" Label="Contractor" />
</Items>
</f:Form>
</Items>
</f:Panel>
<f:Menu ID="Menu1" runat="server"><Items>
<f:MenuButton ID="btnMenuEdit" Text="Edit" runat="server" EnablePostBack="true" OnClick="btnMenuEdit_Click" />
<f:MenuButton ID="btnMenuDelete" Text="Delete" runat="server" EnablePostBack="true" OnClick="btnMenuDelete_Click" />
</Items></f:Menu>
        <script type="text/javascript">
            // A new record: the form emptied (hfFormID empty makes Save add).
            function onNewButtonClick() {
                ['hfFormID', 'dateYear', 'numBonus'].forEach(function (n) { var e = document.getElementsByName(n)[0]; if (e) { e.value = ''; } });
                ['drpYearPrize', 'drpContractor'].forEach(function (n) { var e = document.getElementsByName(n)[0]; if (e) { e.selectedIndex = 0; } });
            }
        </script>
    </form>
</body>
</html>
