<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingProcessCard.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldingProcessCard" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingProcessCard</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="MatchedProcedureMaterialId" DataIDField="MatchedProcedureMaterialId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="MatchedProcedureMaterialId" OnFilterChange="Grid1_FilterChange" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" OnRowCommand="Grid1_RowCommand" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill3" runat="server" />
                                <f:RadioButtonList ID="rblState" Label="状态" OnSelectedIndexChanged="rblState_SelectedIndexChanged" AutoPostBack="true" runat="server">
                                    <f:RadioItem Text="待提交" Value="1" Selected="true" />
                                    <f:RadioItem Text="审批中" Value="2" />
                                    <f:RadioItem Text="审批完成" Value="3" />
                                </f:RadioButtonList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnFinalAdd" Text="归档" OnClick="btnFinalAdd_Click" runat="server" />
                                <f:Button ID="btnSearch" Text="查询" OnClick="btnSearch_Click" runat="server" />
                                <f:Button ID="btnExport" Text="导出" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtMaterialClass1" Label="材料类别1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtMaterialGroup1" Label="材料组别1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtSTE_Name1" Label="材质1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtWME_Code" Label="焊接方法" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtSpecifications" Label="规格" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtMaterialClass2" Label="材料类别2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtMaterialGroup2" Label="材料组别2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtSTE_Name2" Label="材质2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtThickness" Label="厚度" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtDia" Label="外径" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtIsHotTreatmentName" Label="是否热处理" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                <f:Button ID="btnCancel" Text="取消" OnClick="btnCancel_Click" runat="server" />
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="MatchedProcedureMaterialId" DataField="MatchedProcedureMaterialId" SortField="MatchedProcedureMaterialId" HeaderText="MatchedProcedureMaterialId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass1" DataField="MaterialClass1" SortField="MaterialClass1" HeaderText="材料类别1" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup1" DataField="MaterialGroup1" SortField="MaterialGroup1" HeaderText="材料组别1" Width="110px" />
                        <f:RenderField ColumnID="STE_Name1" DataField="STE_Name1" SortField="STE_Name1" HeaderText="材质1" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass2" DataField="MaterialClass2" SortField="MaterialClass2" HeaderText="材料类别2" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup2" DataField="MaterialGroup2" SortField="MaterialGroup2" HeaderText="材料组别2" Width="110px" />
                        <f:RenderField ColumnID="STE_Name2" DataField="STE_Name2" SortField="STE_Name2" HeaderText="材质2" Width="110px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="焊接方法" Width="110px" />
                        <f:RenderField ColumnID="Specifications" DataField="Specifications" SortField="Specifications" HeaderText="规格" Width="110px" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" SortField="Thickness" HeaderText="厚度" Width="110px" />
                        <f:RenderField ColumnID="Dia" DataField="Dia" SortField="Dia" HeaderText="外径" Width="110px" />
                        <f:RenderField ColumnID="IsHotTreatmentName" DataField="IsHotTreatmentName" SortField="IsHotTreatmentName" HeaderText="是否热处理" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcessCardCode" DataField="WeldingProcessCardCode" SortField="WeldingProcessCardCode" HeaderText="焊接工艺卡编号" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcessCardId" DataField="WeldingProcessCardId" SortField="WeldingProcessCardId" HeaderText="WeldingProcessCardId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="State" DataField="State" SortField="State" HeaderText="状态" Width="110px" />
                        <f:LinkButtonField ColumnID="finalFile" CommandName="finalFile" Text="定稿文件" HeaderText="定稿文件" Width="80px" />
                        <f:TemplateField ColumnID="tflblNumber" HeaderText="lblNumber" Width="100px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:TemplateField ColumnID="tflblState" HeaderText="lblState" Width="100px">
                            <ItemTemplate>
                                <asp:Label ID="lblState" runat="server" />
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
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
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
