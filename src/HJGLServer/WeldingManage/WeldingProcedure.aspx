<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingProcedure.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.WeldingManage.WeldingProcedure" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊接工艺评定台账</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊接工艺评定台账" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="WeldingProcedureId" DataIDField="WeldingProcedureId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="WeldingProcedureCode" SortDirection="ASC" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" LabelWidth="70px" Width="260px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                                <f:Button ID="btnImport" Text="导入" Icon="PageExcel" OnClick="btnImport_Click" runat="server" />
                                <f:Button ID="btnExport" Text="导出" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="WeldingProcedureCode" DataField="WeldingProcedureCode" SortField="WeldingProcedureCode" HeaderText="焊评编号" Width="120px" />
                        <f:RenderField ColumnID="CompileDate" DataField="CompileDate" SortField="CompileDate" HeaderText="编制日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="SteelName1" DataField="SteelName1" SortField="SteelName1" HeaderText="材质1" Width="100px" />
                        <f:RenderField ColumnID="MaterialClass1" DataField="MaterialClass1" SortField="MaterialClass1" HeaderText="类别1" Width="80px" />
                        <f:RenderField ColumnID="MaterialGroup1" DataField="MaterialGroup1" SortField="MaterialGroup1" HeaderText="组别1" Width="80px" />
                        <f:RenderField ColumnID="SteelName2" DataField="SteelName2" SortField="SteelName2" HeaderText="材质2" Width="100px" />
                        <f:RenderField ColumnID="MaterialClass2" DataField="MaterialClass2" SortField="MaterialClass2" HeaderText="类别2" Width="80px" />
                        <f:RenderField ColumnID="MaterialGroup2" DataField="MaterialGroup2" SortField="MaterialGroup2" HeaderText="组别2" Width="80px" />
                        <f:RenderField ColumnID="Specifications" DataField="Specifications" SortField="Specifications" HeaderText="规格" Width="90px" />
                        <f:RenderField ColumnID="WeldingModel" DataField="WeldingModel" SortField="WeldingModel" HeaderText="焊材型号" Width="90px" />
                        <f:RenderField ColumnID="WeldingGrade" DataField="WeldingGrade" SortField="WeldingGrade" HeaderText="焊材牌号" Width="90px" />
                        <f:RenderField ColumnID="WeldingSpecifications" DataField="WeldingSpecifications" SortField="WeldingSpecifications" HeaderText="焊材规格" Width="90px" />
                        <f:RenderField ColumnID="WeldingPosition" DataField="WeldingPosition" SortField="WeldingPosition" HeaderText="焊接位置" Width="90px" />
                        <f:RenderField ColumnID="WeldMethodName" DataField="WeldMethodName" SortField="WeldMethodName" HeaderText="焊接方法" Width="90px" />
                        <f:RenderField ColumnID="MinImpactDia" DataField="MinImpactDia" SortField="MinImpactDia" HeaderText="适用直径下限" Width="100px" />
                        <f:RenderField ColumnID="MaxImpactDia" DataField="MaxImpactDia" SortField="MaxImpactDia" HeaderText="适用直径上限" Width="100px" />
                        <f:RenderField ColumnID="MinImpactThickness" DataField="MinImpactThickness" SortField="MinImpactThickness" HeaderText="冲击厚度下限" Width="100px" />
                        <f:RenderField ColumnID="MaxImpactThickness" DataField="MaxImpactThickness" SortField="MaxImpactThickness" HeaderText="冲击厚度上限" Width="100px" />
                        <f:RenderField ColumnID="NoMinImpactThickness" DataField="NoMinImpactThickness" SortField="NoMinImpactThickness" HeaderText="无冲击厚度下限" Width="110px" />
                        <f:RenderField ColumnID="NoMaxImpactThickness" DataField="NoMaxImpactThickness" SortField="NoMaxImpactThickness" HeaderText="无冲击厚度上限" Width="110px" />
                        <f:RenderField ColumnID="IsHotTreatment" DataField="IsHotTreatment" SortField="IsHotTreatment" HeaderText="热处理" Width="70px" />
                        <f:RenderField ColumnID="StandardCode" DataField="StandardCode" SortField="StandardCode" HeaderText="焊评标准" Width="100px" />
                        <f:RenderField ColumnID="JointType" DataField="JointType" SortField="JointType" HeaderText="接头形式" Width="90px" />
                        <f:RenderField ColumnID="Motorization" DataField="Motorization" SortField="Motorization" HeaderText="机动化程度" Width="90px" />
                        <f:RenderField ColumnID="ProtectiveGas" DataField="ProtectiveGas" SortField="ProtectiveGas" HeaderText="保护气体" Width="90px" />
                        <f:RenderField ColumnID="Stretching" DataField="Stretching" SortField="Stretching" HeaderText="拉伸" Width="70px" />
                        <f:RenderField ColumnID="Bend" DataField="Bend" SortField="Bend" HeaderText="弯曲" Width="70px" />
                        <f:RenderField ColumnID="ToAttack" DataField="ToAttack" SortField="ToAttack" HeaderText="冲击" Width="70px" />
                        <f:RenderField ColumnID="Others" DataField="Others" SortField="Others" HeaderText="其他" Width="70px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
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
        <f:Window ID="Window1" Title="焊接工艺评定台账" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" CloseAction="HidePostBack" IsModal="true"
            Width="1000px" Height="620px">
        </f:Window>
        <f:Window ID="Window2" Title="导入" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true"
            Width="800px" Height="500px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
