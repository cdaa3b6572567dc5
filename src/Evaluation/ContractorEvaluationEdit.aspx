<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ContractorEvaluationEdit.aspx.cs" Inherits="FineUIPro.Web.Evaluation.ContractorEvaluationEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ContractorEvaluationEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:GroupPanel ID="GroupPanel1" runat="server" ShowHeader="false">
<Items>

</Items>
</f:GroupPanel>
<f:Form ID="Form2" runat="server" ShowHeader="false">
<Items>
<f:TextBox ID="txtFo" runat="server" />
<f:DatePicker ID="txtValidate_Date" runat="server" />
<f:DatePicker ID="txtExpire_Date" runat="server" />
<f:TextBox ID="txtDiscipline" runat="server" />
<f:TextBox ID="txtApplicable_Area" runat="server" />
<f:HiddenField ID="txtYearDiff" runat="server" />
<f:TextBox ID="txtContractor" runat="server" />
<f:TextBox ID="txtPercentage" runat="server" />
<f:TextBox ID="txtSpending_commitment" runat="server" />
<f:NumberBox ID="txtForecasted" runat="server" OnTextChanged="Forecasted_OnTextChanged" AutoPostBack="true" />
<f:TextBox ID="txtTotal" runat="server" />
<f:TextBox ID="txtYearAvg" runat="server" />
<f:CheckBox ID="cbIfExtend" runat="server" />
<f:TextBox ID="txtPreviousFO" runat="server" />
<f:TextBox ID="txtFoValidateDate" runat="server" />
<f:TextBox ID="txtFoExpiryDate" runat="server" />
</Items>
</f:Form>
<f:GroupPanel ID="gpMonthEva" runat="server" ShowHeader="false">
<Items>

</Items>
</f:GroupPanel>
<f:Panel ID="Panel8" runat="server" ShowHeader="false">
<Items>

</Items>
</f:Panel>
<f:Grid ID="Grid1" runat="server" ShowHeader="false" EnableColumnLines="true">
<Columns>
<f:RenderField ColumnID="YearName" DataField="YearName" HeaderText="" Width="80px" HtmlEncode="false" />
<f:RenderField ColumnID="M1" DataField="M1" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M2" DataField="M2" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M3" DataField="M3" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M4" DataField="M4" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M5" DataField="M5" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M6" DataField="M6" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M7" DataField="M7" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M8" DataField="M8" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M9" DataField="M9" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M10" DataField="M10" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M11" DataField="M11" HeaderText="" Width="70px" HtmlEncode="false" />
<f:RenderField ColumnID="M12" DataField="M12" HeaderText="" Width="70px" HtmlEncode="false" />
</Columns>
</f:Grid>
<f:GroupPanel ID="GroupPanel3" runat="server" ShowHeader="false">
<Items>
<f:TextArea ID="txtReviewOfFC" runat="server" />
<f:Label ID="lbPriceEvaluation" runat="server" />
<f:TextBox ID="txtPriceEvaluation1" runat="server" />
<f:TextBox ID="txtPriceEvaluation2" runat="server" />
<f:CheckBoxList ID="cbPriceLevel" runat="server"><f:CheckItem Text="1" Value="1" /><f:CheckItem Text="2" Value="2" /><f:CheckItem Text="3" Value="3" /><f:CheckItem Text="4" Value="4" /><f:CheckItem Text="5" Value="5" /></f:CheckBoxList>
<f:TextArea ID="txtEnumeration" runat="server" />
</Items>
</f:GroupPanel>
<f:GroupPanel ID="GroupPanel2" runat="server" ShowHeader="false">
<Items>
<f:Label ID="lblInterview" runat="server" />
<f:NumberBox ID="numInquiryTime" runat="server" />
<f:Label ID="Label4" runat="server" />
<f:Label ID="IM60" runat="server" />
<f:NumberBox ID="numIM60" runat="server" />
<f:Label ID="Label1" runat="server" />
<f:NumberBox ID="numNCRTime" runat="server" />
<f:Label ID="Label2" runat="server" />
<f:NumberBox ID="numWorkRe" runat="server" />
<f:Label ID="Label3" runat="server" />
<f:TextBox ID="txtGreenTimes" runat="server" />
<f:TextBox ID="txtYellowGreenTimes" runat="server" />
<f:TextBox ID="txtYellowTimes" runat="server" />
<f:TextBox ID="txtRedYellowTimes" runat="server" />
<f:TextBox ID="txtRedTimes" runat="server" />
<f:CheckBox ID="cbNotAudit" runat="server" />
</Items>
</f:GroupPanel>
<f:GroupPanel ID="GroupPanel5" runat="server" ShowHeader="false">
<Items>
<f:NumberBox ID="txtSafetyBonus" runat="server" />
</Items>
</f:GroupPanel>
<f:GroupPanel ID="GroupPanel6" runat="server" ShowHeader="false">
<Toolbars>
<f:Toolbar ID="Toolbar1" runat="server"><Items>
<f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
<f:Button ID="btnClose" Text="Close" runat="server" />
</Items></f:Toolbar>
</Toolbars>
<Items>
<f:Label ID="lblOther" runat="server" />
<f:NumberBox ID="numOthers" runat="server" />
<f:NumberBox ID="txtTechnicalBonus" runat="server" />
<f:TextArea ID="txtProposed" runat="server" />
</Items>
</f:GroupPanel>
</Items>
</f:Panel>
    </form>
</body>
</html>
