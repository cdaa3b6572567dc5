<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingManagement.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldingManagement" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊缝管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="60px" Width="300px" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnAdd" Text="新增" Icon="Add" runat="server" OnClick="btnAdd_Click" />
                                <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" runat="server" OnClick="btnEdit_Click" />
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的焊缝？" runat="server" OnClick="btnDelete_Click" />
                                <f:Button ID="btnBatchAdd" Text="批量新增" Icon="TableAdd" runat="server" OnClick="btnBatchAdd_Click" />
                                <f:Button ID="btnExport" Text="导入" Icon="PageExcel" runat="server" OnClick="btnExport_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="焊缝管理" ShowHeader="false" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                            AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" SortField="SortField" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound">
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="STE_Code1" DataField="STE_Code1" HeaderText="材质1" Width="100px" />
                                <f:RenderField ColumnID="STE_Code2" DataField="STE_Code2" HeaderText="材质2" Width="100px" />
                                <f:RenderField ColumnID="WeldLength" DataField="WeldLength" HeaderText="焊缝长度" Width="90px" />
                                <f:RenderField ColumnID="JST_Name" DataField="JST_Name" HeaderText="坡口类型" Width="100px" />
                                <f:RenderField ColumnID="Thickness" DataField="Thickness" HeaderText="厚度" Width="80px" />
                                <f:TemplateField ColumnID="HeatTreatmentType" HeaderText="热处理类型" Width="160px">
                                    <ItemTemplate>
                                        <asp:Label ID="lblProessTypes" runat="server" Text='<%# ConvertProessTypes(Eval("HeatTreatmentType")) %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="UserName" DataField="UserName" HeaderText="录入人" Width="100px" />
                                <f:RenderField ColumnID="CreateTime" DataField="CreateTime" HeaderText="录入时间" Renderer="Date" ExpandUnusedSpace="true" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" Selected="true" />
                                    <f:ListItem Text="20" Value="20" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="焊缝" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="560px" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
