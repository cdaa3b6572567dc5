<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LawRegulationList.cs" Inherits="FineUIPro.Web.common.Resource.LawRegulationList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>法律法规信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" RegionSplit="true" Width="220px" Title="分类" ShowBorder="true" ShowHeader="true" Layout="Fit" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Tree ID="tvType" ShowHeader="false" ShowBorder="false" OnNodeCommand="tvType_NodeCommand" runat="server">
                            <Nodes>
                                <f:TreeNode NodeID="1" Text="法律法规" Expanded="true" EnableClickEvent="true">
                                    <Nodes>
                                        <f:TreeNode NodeID="11" Text="已审核" EnableClickEvent="true" />
                                        <f:TreeNode NodeID="10" Text="未审核" EnableClickEvent="true" />
                                    </Nodes>
                                </f:TreeNode>
                            </Nodes>
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="法律法规" ShowHeader="true" ShowBorder="true"
                            DataKeyNames="LawRegulationId" DataIDField="LawRegulationId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            AllowSorting="true" SortField="LawRegulationCode" SortDirection="ASC" OnSort="Grid1_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                            OnRowCommand="Grid1_RowCommand" OnFilterChange="Grid1_FilterChange" OnRowDataBound="Grid1_RowDataBound">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                                        <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" OnClick="btnEdit_Click" runat="server" />
                                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" OnClick="btnDelete_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="LawRegulationCode" DataField="LawRegulationCode" SortField="LawRegulationCode" HeaderText="编号" Width="70px" />
                                <f:RenderField ColumnID="LawRegulationName" DataField="LawRegulationName" HeaderText="名称" Width="240px" />
                                <f:TemplateField ColumnID="LawRegulationGrade" HeaderText="级别" Width="110px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label8" runat="server" Text='<%# ConvertGrade(Eval("LawRegulationGrade")) %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="ApproveDate" DataField="ApproveDate" HeaderText="批准日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="100px" />
                                <f:RenderField ColumnID="ImplementationDate" DataField="ImplementationDate" HeaderText="实施日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="100px" />
                                <f:RenderField ColumnID="AttentionItem" DataField="AttentionItem" HeaderText="注意事项" ExpandUnusedSpace="true" />
                                <f:RenderField ID="ModelName" ColumnID="ModelName" DataField="ModelName" HeaderText="状态" Width="70px" />
                                <f:LinkButtonField ID="lbtnCheck" ColumnID="lbtnCheck" HeaderText="审核" Width="60px" Text="审核" CommandName="check" />
                                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Width="60px" Text="删除" CommandName="Delete" ConfirmText="确定删除此条？" />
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
                                <f:DropDownList ID="DropDownList3" Hidden="true" runat="server" />
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="法律法规" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="800px" Height="460px">
        </f:Window>
        <f:Window ID="WindowAtt" Title="附件" Hidden="true" EnableIFrame="true" Target="Parent" IsModal="true" Width="700px" Height="500px" runat="server">
        </f:Window>
    </form>
</body>
</html>
