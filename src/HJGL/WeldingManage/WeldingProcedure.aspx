<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingProcedure.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldingProcedure" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingProcedure</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="WeldingProcedureId" DataIDField="WeldingProcedureId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="WeldingProcedureId" OnFilterChange="Grid1_FilterChange" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnExport" Text="导出" OnClick="btnExport_Click" runat="server" />
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="WeldingProcedureId" DataField="WeldingProcedureId" SortField="WeldingProcedureId" HeaderText="WeldingProcedureId" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcedureCode" DataField="WeldingProcedureCode" SortField="WeldingProcedureCode" HeaderText="WeldingProcedureCode" Width="110px" />
                        <f:RenderField ColumnID="CompileDate" DataField="CompileDate" SortField="CompileDate" HeaderText="CompileDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="STE_ID1" DataField="STE_ID1" SortField="STE_ID1" HeaderText="STE_ID1" Width="110px" />
                        <f:RenderField ColumnID="STE_ID2" DataField="STE_ID2" SortField="STE_ID2" HeaderText="STE_ID2" Width="110px" />
                        <f:RenderField ColumnID="Specifications" DataField="Specifications" SortField="Specifications" HeaderText="Specifications" Width="110px" />
                        <f:RenderField ColumnID="WeldingModel" DataField="WeldingModel" SortField="WeldingModel" HeaderText="WeldingModel" Width="110px" />
                        <f:RenderField ColumnID="WeldingGrade" DataField="WeldingGrade" SortField="WeldingGrade" HeaderText="WeldingGrade" Width="110px" />
                        <f:RenderField ColumnID="WeldingSpecifications" DataField="WeldingSpecifications" SortField="WeldingSpecifications" HeaderText="WeldingSpecifications" Width="110px" />
                        <f:RenderField ColumnID="WeldingPosition" DataField="WeldingPosition" SortField="WeldingPosition" HeaderText="WeldingPosition" Width="110px" />
                        <f:RenderField ColumnID="WeldingMethodId" DataField="WeldingMethodId" SortField="WeldingMethodId" HeaderText="WeldingMethodId" Width="110px" />
                        <f:RenderField ColumnID="MinImpactDia" DataField="MinImpactDia" SortField="MinImpactDia" HeaderText="MinImpactDia" Width="110px" />
                        <f:RenderField ColumnID="MaxImpactDia" DataField="MaxImpactDia" SortField="MaxImpactDia" HeaderText="MaxImpactDia" Width="110px" />
                        <f:RenderField ColumnID="MinImpactThickness" DataField="MinImpactThickness" SortField="MinImpactThickness" HeaderText="MinImpactThickness" Width="110px" />
                        <f:RenderField ColumnID="MaxImpactThickness" DataField="MaxImpactThickness" SortField="MaxImpactThickness" HeaderText="MaxImpactThickness" Width="110px" />
                        <f:RenderField ColumnID="NoMinImpactThickness" DataField="NoMinImpactThickness" SortField="NoMinImpactThickness" HeaderText="NoMinImpactThickness" Width="110px" />
                        <f:RenderField ColumnID="NoMaxImpactThickness" DataField="NoMaxImpactThickness" SortField="NoMaxImpactThickness" HeaderText="NoMaxImpactThickness" Width="110px" />
                        <f:RenderField ColumnID="IsHotTreatment" DataField="IsHotTreatment" SortField="IsHotTreatment" HeaderText="IsHotTreatment" Width="110px" />
                        <f:RenderField ColumnID="StandardId" DataField="StandardId" SortField="StandardId" HeaderText="StandardId" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="110px" />
                        <f:RenderField ColumnID="JointType" DataField="JointType" SortField="JointType" HeaderText="JointType" Width="110px" />
                        <f:RenderField ColumnID="Motorization" DataField="Motorization" SortField="Motorization" HeaderText="Motorization" Width="110px" />
                        <f:RenderField ColumnID="ProtectiveGas" DataField="ProtectiveGas" SortField="ProtectiveGas" HeaderText="ProtectiveGas" Width="110px" />
                        <f:RenderField ColumnID="Stretching" DataField="Stretching" SortField="Stretching" HeaderText="Stretching" Width="110px" />
                        <f:RenderField ColumnID="Bend" DataField="Bend" SortField="Bend" HeaderText="Bend" Width="110px" />
                        <f:RenderField ColumnID="ToAttack" DataField="ToAttack" SortField="ToAttack" HeaderText="ToAttack" Width="110px" />
                        <f:RenderField ColumnID="Others" DataField="Others" SortField="Others" HeaderText="Others" Width="110px" />
                        <f:RenderField ColumnID="SteelName1" DataField="SteelName1" SortField="SteelName1" HeaderText="SteelName1" Width="110px" />
                        <f:RenderField ColumnID="SteelName2" DataField="SteelName2" SortField="SteelName2" HeaderText="SteelName2" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass1" DataField="MaterialClass1" SortField="MaterialClass1" HeaderText="MaterialClass1" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass2" DataField="MaterialClass2" SortField="MaterialClass2" HeaderText="MaterialClass2" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup1" DataField="MaterialGroup1" SortField="MaterialGroup1" HeaderText="MaterialGroup1" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup2" DataField="MaterialGroup2" SortField="MaterialGroup2" HeaderText="MaterialGroup2" Width="110px" />
                        <f:RenderField ColumnID="WeldMethodName" DataField="WeldMethodName" SortField="WeldMethodName" HeaderText="WeldMethodName" Width="110px" />
                        <f:RenderField ColumnID="StandardCode" DataField="StandardCode" SortField="StandardCode" HeaderText="StandardCode" Width="110px" />
                        <f:TemplateField ColumnID="tflblNumber" HeaderText="lblNumber" Width="100px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                    </Columns>
                    <PageItems>
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
