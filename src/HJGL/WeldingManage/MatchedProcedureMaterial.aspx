<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MatchedProcedureMaterial.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.MatchedProcedureMaterial" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>MatchedProcedureMaterial</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="MatchedProcedureMaterialId" DataIDField="MatchedProcedureMaterialId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="MatchedProcedureMaterialId" OnFilterChange="Grid1_FilterChange" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtSteels" Label="材质" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:RadioButtonList ID="rbState" Label="状态" OnSelectedIndexChanged="rbState_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:RadioItem Text="未匹配" Value="0" Selected="true" /><f:RadioItem Text="已匹配" Value="1" /></f:RadioButtonList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="MatchedProcedureMaterialId" DataField="MatchedProcedureMaterialId" SortField="MatchedProcedureMaterialId" HeaderText="MatchedProcedureMaterialId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="STE_ID1" DataField="STE_ID1" SortField="STE_ID1" HeaderText="STE_ID1" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="STE_Name1" DataField="STE_Name1" SortField="STE_Name1" HeaderText="材质1" Width="110px" />
                        <f:RenderField ColumnID="STE_ID2" DataField="STE_ID2" SortField="STE_ID2" HeaderText="STE_ID2" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="STE_Name2" DataField="STE_Name2" SortField="STE_Name2" HeaderText="材质2" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass1" DataField="MaterialClass1" SortField="MaterialClass1" HeaderText="材料类别1" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass2" DataField="MaterialClass2" SortField="MaterialClass2" HeaderText="材料类别2" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup1" DataField="MaterialGroup1" SortField="MaterialGroup1" HeaderText="材料组别1" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup2" DataField="MaterialGroup2" SortField="MaterialGroup2" HeaderText="材料组别2" Width="110px" />
                        <f:RenderField ColumnID="Specifications" DataField="Specifications" SortField="Specifications" HeaderText="规格" Width="110px" />
                        <f:RenderField ColumnID="WeldingMethodId" DataField="WeldingMethodId" SortField="WeldingMethodId" HeaderText="WeldingMethodId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="焊接方法" Width="110px" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" SortField="Thickness" HeaderText="厚度" Width="110px" />
                        <f:RenderField ColumnID="Dia" DataField="Dia" SortField="Dia" HeaderText="外径" Width="110px" />
                        <f:RenderField ColumnID="IsHotTreatment" DataField="IsHotTreatment" SortField="IsHotTreatment" HeaderText="IsHotTreatment" Width="110px" />
                        <f:RenderField ColumnID="IsHotTreatmentName" DataField="IsHotTreatmentName" SortField="IsHotTreatmentName" HeaderText="是否热处理" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcedureId" DataField="WeldingProcedureId" SortField="WeldingProcedureId" HeaderText="WeldingProcedureId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="WeldingPosition" DataField="WeldingPosition" SortField="WeldingPosition" HeaderText="焊接位置" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcedureCode" DataField="WeldingProcedureCode" SortField="WeldingProcedureCode" HeaderText="焊接工艺评定编号" Width="110px" />
                        <f:RenderField ColumnID="EvaluationCriteria" DataField="EvaluationCriteria" SortField="EvaluationCriteria" HeaderText="评定标准" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcessCardId" DataField="WeldingProcessCardId" SortField="WeldingProcessCardId" HeaderText="WeldingProcessCardId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcessCardCode" DataField="WeldingProcessCardCode" SortField="WeldingProcessCardCode" HeaderText="焊接工艺卡编号" Width="110px" />
                        <f:RenderField ColumnID="State" DataField="State" SortField="State" HeaderText="状态" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" Width="110px" />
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
