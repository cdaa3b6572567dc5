<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EvaluationNew.aspx.cs" Inherits="FineUIPro.Web.Evaluation.EvaluationNew" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>EvaluationNew</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:HiddenField ID="hdFo" runat="server" />
<f:HiddenField ID="hidMaxScore1" runat="server" />
<f:HiddenField ID="hidMaxScore2" runat="server" />
<f:HiddenField ID="hidMsg" runat="server" />
<f:Panel ID="panelTopRegion" runat="server" ShowHeader="false">
<Items>

</Items>
</f:Panel>
<f:Grid ID="Grid1" runat="server" DataKeyNames="FO_NO,IsEvaluateType,EvaluateType,UserType" AllowCellEditing="true" OnRowCommand="Grid1_RowCommand" OnRowClick="Grid1_RowClick" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar1" runat="server"><Items>
<f:RadioButtonList ID="rdbUserType" runat="server" OnSelectedIndexChanged="rdbUserType_SelectedIndexChanged" AutoPostBack="true" Width="300px"><f:RadioItem Text="User" Value="1" Selected="true" /><f:RadioItem Text="Department" Value="2" /></f:RadioButtonList>
<f:DropDownList ID="drpUser" runat="server" OnSelectedIndexChanged="drpUser_OnSelectedIndexChanged" AutoPostBack="true" />
<f:DropDownList ID="drpContractNo" runat="server" />
<f:Button ID="btnUndo" Text="Undo" runat="server" OnClick="btnUndo_OnClick" />
<f:Button ID="btnAutoEvaluation" Text="AutoEvaluation" runat="server" OnClick="btnAutoEvaluation_OnClick" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:Button ID="BatchEvaluation" runat="server" OnClick="BatchEvaluation_Click" />
</Items></f:Toolbar>
</Toolbars>
<Columns>
<f:RowNumberField />
<f:TemplateField HeaderText="FO No." Width="150px"><ItemTemplate><asp:LinkButton ID="LinkFoNo" runat="server" Text='<%# Eval("FO_NO") %>' OnClick="LinkFoNo_Click" CommandArgument='<%# Eval("FO_NO") %>' /></ItemTemplate></f:TemplateField>
<f:TemplateField HeaderText="Contractor" Width="200px"><ItemTemplate><asp:Label ID="lblContractor" runat="server" /><f:HiddenField ID="hidMaxScore1" runat="server" /><f:HiddenField ID="hidMaxScore2" runat="server" /><f:HiddenField ID="hidMsg" runat="server" /></ItemTemplate></f:TemplateField>
<f:GroupField ID="wjsc" HeaderText="Evaluation">
<Columns>
<f:GroupField HeaderText="Score1"><Columns><f:RenderField ColumnID="Score1" DataField="Score1" HeaderText="Score1" FieldType="Float" Width="90px"><Editor><f:NumberBox ID="nbScore1" runat="server" MinValue="0" MaxValue="5" DecimalPrecision="1" /></Editor></f:RenderField><f:TemplateField HeaderText="" Width="1px"><ItemTemplate><f:HiddenField ID="hidisDepScore1" runat="server" /></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score2"><Columns><f:RenderField ColumnID="Score2" DataField="Score2" HeaderText="Score2" FieldType="Float" Width="90px"><Editor><f:NumberBox ID="nbScore2" runat="server" MinValue="0" MaxValue="5" DecimalPrecision="1" /></Editor></f:RenderField><f:TemplateField HeaderText="" Width="1px"><ItemTemplate><f:HiddenField ID="hidisDepScore2" runat="server" /></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score3"><Columns><f:RenderField ColumnID="Score3" DataField="Score3" HeaderText="Score3" FieldType="Float" Width="90px"><Editor><f:NumberBox ID="nbScore3" runat="server" MinValue="0" MaxValue="5" DecimalPrecision="1" /></Editor></f:RenderField><f:TemplateField HeaderText="" Width="1px"><ItemTemplate><f:HiddenField ID="hidisDepScore3" runat="server" /></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score4"><Columns><f:RenderField ColumnID="Score4" DataField="Score4" HeaderText="Score4" FieldType="Float" Width="90px"><Editor><f:NumberBox ID="nbScore4" runat="server" MinValue="0" MaxValue="5" DecimalPrecision="1" /></Editor></f:RenderField><f:TemplateField HeaderText="" Width="1px"><ItemTemplate><f:HiddenField ID="hidisDepScore4" runat="server" /></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score5"><Columns><f:RenderField ColumnID="Score5" DataField="Score5" HeaderText="Score5" FieldType="Float" Width="90px"><Editor><f:NumberBox ID="nbScore5" runat="server" MinValue="0" MaxValue="5" DecimalPrecision="1" /></Editor></f:RenderField><f:TemplateField HeaderText="" Width="1px"><ItemTemplate><f:HiddenField ID="hidisDepScore5" runat="server" /></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score6"><Columns><f:RenderField ColumnID="Score6" DataField="Score6" HeaderText="Score6" FieldType="Float" Width="90px"><Editor><f:NumberBox ID="nbScore6" runat="server" MinValue="0" MaxValue="5" DecimalPrecision="1" /></Editor></f:RenderField><f:TemplateField HeaderText="" Width="1px"><ItemTemplate><f:HiddenField ID="hidisDepScore6" runat="server" /></ItemTemplate></f:TemplateField></Columns></f:GroupField>
</Columns>
</f:GroupField>
<f:LinkButtonField HeaderText="" Text="Evaluate" CommandName="pg" Width="80px" />
</Columns>
</f:Grid>
<f:Panel ID="panelBottomRegion" runat="server" ShowHeader="false">
<Items>

</Items>
</f:Panel>
<f:Grid ID="Grid2" runat="server" OnRowDataBound="Grid2_RowDataBound" ShowHeader="false" EnableColumnLines="true">
<Columns>
<f:TemplateField HeaderText=""><ItemTemplate><asp:Label ID="Label3" runat="server" /></ItemTemplate></f:TemplateField>
</Columns>
</f:Grid>
</Items>
</f:Panel>
<f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" OnClose="Window1_Close" />
    </form>
</body>
</html>
