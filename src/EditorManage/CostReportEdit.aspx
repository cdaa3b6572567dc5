<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostReportEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.CostReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Cost Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="140px" LabelAlign="Right">
            <Items>
                <f:DropDownList ID="drpEProjectId" Label="Job No." ShowRedStar="true" EnableEdit="true" AutoPostBack="true" OnSelectedIndexChanged="drpEProjectId_SelectedIndexChanged" runat="server" />
                <f:TextBox ID="txtJobType" Label="Job Type" Readonly="true" runat="server" />
                <f:DatePicker ID="txtMonth" Label="Month" ShowRedStar="true" DateFormatString="yyyy-MM" runat="server" />
                <f:NumberBox ID="txtOrginalBudget" Label="Orginal Budget" NoDecimal="false" runat="server" />
                <f:NumberBox ID="txtChangedBudget" Label="Changed Budget" NoDecimal="false" runat="server" />
                <f:NumberBox ID="txtActualCost" Label="Actual Cost" NoDecimal="false" runat="server" />
                <f:NumberBox ID="txtCommittedPRPO" Label="Committed PR/PO" NoDecimal="false" runat="server" />
                <f:NumberBox ID="txtCommittedSSRs" Label="Committed SSRs" NoDecimal="false" runat="server" />
                <f:NumberBox ID="txtCostToComplete" Label="Cost to Complete" NoDecimal="false" runat="server" />
                <f:Label ID="Label1" Text="Saving writes the amounts to the job's cost figures." runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
