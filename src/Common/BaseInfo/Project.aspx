<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Project.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.Project" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>项目信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="项目信息" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ProjectId" DataIDField="ProjectId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="ProjectCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                    OnRowCommand="Grid1_RowCommand" OnFilterChange="Grid1_FilterChange" OnPreRowDataBound="Grid1_PreRowDataBound">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:RadioButtonList ID="rblProjectSoft" Width="200px" AutoPostBack="true" OnSelectedIndexChanged="rbIsClosed_SelectedIndexChanged" runat="server">
                                    <f:RadioItem Text="管道项目" Value="1" Selected="true" />
                                    <f:RadioItem Text="压力容器" Value="2" />
                                </f:RadioButtonList>
                                <f:RadioButtonList ID="rbIsClosed" Width="160px" AutoPostBack="true" OnSelectedIndexChanged="rbIsClosed_SelectedIndexChanged" runat="server">
                                    <f:RadioItem Text="进行中" Value="0" Selected="true" />
                                    <f:RadioItem Text="已关闭" Value="1" />
                                </f:RadioButtonList>
                                <f:DropDownList ID="drpCreateMan" Label="创建人" LabelWidth="60px" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                                <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" OnClick="btnDelete_Click" runat="server" />
                                <f:Button ID="btnProjectPlan" Text="项目计划" Icon="Calendar" OnClick="btnProjectPlan_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="施工号" Width="110px" />
                        <f:RenderField ColumnID="ProjectName" DataField="ProjectName" SortField="ProjectName" HeaderText="项目名称" Width="200px" />
                        <f:RenderField ColumnID="ShortName" DataField="ShortName" HeaderText="简称" Width="100px" />
                        <f:RenderField ColumnID="TestEngineeringCode" DataField="TestEngineeringCode" HeaderText="检测工程编号" Width="120px" />
                        <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="设备名称" Width="120px" />
                        <f:RenderField ColumnID="TagNum" DataField="TagNum" HeaderText="位号" Width="90px" />
                        <f:RenderField ColumnID="ProductNum" DataField="ProductNum" HeaderText="产品编号" Width="100px" />
                        <f:RenderField ColumnID="BodyMaterial" DataField="BodyMaterial" HeaderText="主体材质" Width="100px" />
                        <f:RenderField ColumnID="YlrqProjectPrincipal" DataField="ProjectPrincipal" HeaderText="项目经理" Width="90px" />
                        <f:RenderField ColumnID="StartDate" DataField="StartDate" SortField="StartDate" HeaderText="开工日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="100px" />
                        <f:RenderField ColumnID="EndDate" DataField="EndDate" SortField="EndDate" HeaderText="竣工日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="100px" />
                        <f:RenderField ColumnID="ProjectPrincipal" DataField="ProjectPrincipal" HeaderText="项目经理" Width="90px" />
                        <f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" HeaderText="项目副经理" Width="90px" />
                        <f:RenderField ColumnID="TechnicalPrincipal" DataField="TechnicalPrincipal" HeaderText="技术负责人" Width="90px" />
                        <f:TemplateField ColumnID="CreateManId" HeaderText="创建人" Width="90px">
                            <ItemTemplate>
                                <asp:Label ID="lbCreateMan" runat="server" Text='<%# ConvertCreateMan(Eval("CreateManId")) %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:CheckBoxField ColumnID="IsClosed" DataField="IsClosed" RenderAsStaticField="true" HeaderText="关闭" Width="60px" />
                        <f:RenderField ColumnID="SecurePrincipal" DataField="SecurePrincipal" HeaderText="HSE负责人" Width="90px" />
                        <f:RenderField ColumnID="WatchUnit" DataField="WatchUnit" HeaderText="监理单位" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
                        <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Width="60px" Text="删除" CommandName="Delete" ConfirmText="确定删除当前项目？" />
                        <f:RenderField ColumnID="ProjectSoft" DataField="ProjectSoft" HeaderText="类别" Width="60px" />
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
        <f:Window ID="Window1" Title="项目信息" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="900px" Height="560px">
        </f:Window>
        <f:Window ID="Window3" Title="项目计划" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="900px" Height="560px">
        </f:Window>
    </form>
</body>
</html>
