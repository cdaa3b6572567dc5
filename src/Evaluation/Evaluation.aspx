<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Evaluation.aspx.cs" Inherits="FineUIPro.Web.Evaluation.Evaluation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Evaluation</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:HiddenField ID="hdFo" runat="server" />
<f:HiddenField ID="hidXingNum" runat="server" />
<f:Panel ID="panelTopRegion" runat="server" ShowHeader="false">
<Items>

</Items>
</f:Panel>
<f:Grid ID="Grid1" runat="server" OnRowClick="Grid1_RowClick" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar1" runat="server"><Items>
<f:RadioButtonList ID="rdbUserType" runat="server" OnSelectedIndexChanged="rdbUserType_SelectedIndexChanged" AutoPostBack="true" Width="300px"><f:RadioItem Text="User" Value="1" Selected="true" /><f:RadioItem Text="Department" Value="2" /></f:RadioButtonList>
<f:DropDownList ID="drpUser" runat="server" OnSelectedIndexChanged="drpUser_OnSelectedIndexChanged" AutoPostBack="true" />
<f:DropDownList ID="drpContractNo" runat="server" />
<f:Button ID="btnUndo" Text="Undo" runat="server" OnClick="btnUndo_OnClick" />
<f:Button ID="btnAutoEvaluation" Text="AutoEvaluation" runat="server" OnClick="btnAutoEvaluation_OnClick" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
</Items></f:Toolbar>
</Toolbars>
<Columns>
<f:RowNumberField />
<f:TemplateField HeaderText="FO No." Width="150px"><ItemTemplate><asp:LinkButton ID="LinkFoNo" runat="server" Text='<%# Eval("FO_NO") %>' OnClick="LinkFoNo_Click" CommandArgument='<%# Eval("FO_NO") %>' /><f:HiddenField ID="hidFoNo" runat="server" Text='<%# Eval("FO_NO") %>' /><f:HiddenField ID="hidIsEvaluateType" runat="server" Text='<%# Eval("IsEvaluateType") %>' /><f:HiddenField ID="hidEvaluateType" runat="server" Text='<%# Eval("EvaluateType") %>' /><f:HiddenField ID="hidUserType" runat="server" Text='<%# Eval("UserType") %>' /></ItemTemplate></f:TemplateField>
<f:TemplateField HeaderText="Contractor" Width="200px"><ItemTemplate><asp:Label ID="lblContractor" runat="server" /></ItemTemplate></f:TemplateField>
<f:GroupField ID="wjsc" HeaderText="Evaluation">
<Columns>
<f:GroupField HeaderText="Score1"><Columns><f:TemplateField HeaderText="Score1" Width="90px"><ItemTemplate><div id="score1" runat="server"></div><f:HiddenField ID="hidisDepScore1" runat="server" /><%# Eval("Score1") %></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score2"><Columns><f:TemplateField HeaderText="Score2" Width="90px"><ItemTemplate><div id="score2" runat="server"></div><f:HiddenField ID="hidisDepScore2" runat="server" /><%# Eval("Score2") %></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score3"><Columns><f:TemplateField HeaderText="Score3" Width="90px"><ItemTemplate><div id="score3" runat="server"></div><f:HiddenField ID="hidisDepScore3" runat="server" /><%# Eval("Score3") %></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score4"><Columns><f:TemplateField HeaderText="Score4" Width="90px"><ItemTemplate><div id="score4" runat="server"></div><f:HiddenField ID="hidisDepScore4" runat="server" /><%# Eval("Score4") %></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score5"><Columns><f:TemplateField HeaderText="Score5" Width="90px"><ItemTemplate><div id="score5" runat="server"></div><f:HiddenField ID="hidisDepScore5" runat="server" /><%# Eval("Score5") %></ItemTemplate></f:TemplateField></Columns></f:GroupField>
<f:GroupField HeaderText="Score6"><Columns><f:TemplateField HeaderText="Score6" Width="90px"><ItemTemplate><div id="score6" runat="server"></div><f:HiddenField ID="hidisDepScore6" runat="server" /><%# Eval("Score6") %></ItemTemplate></f:TemplateField></Columns></f:GroupField>
</Columns>
</f:GroupField>
<f:GroupField ID="pg" HeaderText="Save"><Columns><f:TemplateField HeaderText="Save" Width="80px"><ItemTemplate><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" CommandArgument='<%# Container.DataItemIndex %>' /></ItemTemplate></f:TemplateField></Columns></f:GroupField>
</Columns>
</f:Grid>
<f:Panel ID="panelBottomRegion" runat="server" ShowHeader="false">
<Items>

</Items>
</f:Panel>
<f:Grid ID="Grid2" runat="server" ShowHeader="false" EnableColumnLines="true">
<Columns>

</Columns>
</f:Grid>
</Items>
</f:Panel>
<asp:HiddenField ID="hidSaveValue" runat="server" />
<f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" OnClose="Window1_Close" />
    </form>
</body>
</html>
