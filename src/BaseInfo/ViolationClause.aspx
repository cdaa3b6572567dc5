<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ViolationClause.aspx.cs" Inherits="FineUIPro.Web.BaseInfo.ViolationClause" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Violation Clause</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" RegionPosition="Left" RegionSplit="true" Width="260px"
                    Title="Violation Clause" ShowHeader="true" ShowBorder="true" Layout="Fit" AutoScroll="true">
                    <Items>
                        <f:Tree ID="tvViolationClause" runat="server" ShowHeader="false" ShowBorder="false"
                            EnableIcons="true" OnNodeCommand="tvViolationClause_NodeCommand">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" RegionPosition="Center" ShowHeader="false" ShowBorder="true" Layout="Fit">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="false"
                            DataKeyNames="ViolationClauseId" DataIDField="ViolationClauseId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                            AllowSorting="true" SortField="ClauseDef" SortDirection="ASC" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="btnNew" Text="New" Icon="Add" Hidden="true" OnClick="btnAdd_Click" runat="server" />
                                        <f:Button ID="btnEdit" Text="Edit" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                        <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" OnClick="btnDelete_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ClauseDef" DataField="ClauseDef" SortField="ClauseDef" HeaderText="Clause" Width="220px" />
                                <f:RenderField ColumnID="ApplicationDef" DataField="ApplicationDef" HeaderText="Application" ExpandUnusedSpace="true" />
                                <f:RenderField ColumnID="DeductionIndividual1" DataField="DeductionIndividual1" HeaderText="Individual (1st)" Width="100px" />
                                <f:RenderField ColumnID="DeductionComPany1" DataField="DeductionComPany1" HeaderText="Company (1st)" Width="100px" />
                                <f:RenderField ColumnID="DeductionIndividual2" DataField="DeductionIndividual2" HeaderText="Individual (2nd)" Width="100px" />
                                <f:RenderField ColumnID="DeductionComPany2" DataField="DeductionComPany2" HeaderText="Company (2nd)" Width="100px" />
                                <f:RenderField ColumnID="DeductionIndividual3" DataField="DeductionIndividual3" HeaderText="Individual (3rd)" Width="100px" />
                                <f:RenderField ColumnID="DeductionComPany3" DataField="DeductionComPany3" HeaderText="Company (3rd)" Width="100px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Violation Clause" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="700px" Height="460px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
