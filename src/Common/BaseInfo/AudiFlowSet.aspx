<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AudiFlowSet.aspx.cs" Inherits="FineUIPro.Web.common.BaseInfo.AudiFlowSet" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>审批流程信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" RegionSplit="true" Width="280px" Title="审批流程菜单" ShowBorder="true" ShowHeader="true" Layout="Fit" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Tree ID="tvAudiFlow" ShowHeader="false" ShowBorder="false" EnableCollapse="true" OnNodeCommand="tvAudiFlow_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="审批步骤" ShowHeader="true" ShowBorder="true"
                            DataKeyNames="AudiFlowId" DataIDField="AudiFlowId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            AllowSorting="true" SortField="AudiFlowStep" SortDirection="ASC" OnSort="Grid1_Sort"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:Label ID="Label1" Text="选择末级菜单后设置其审批步骤" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" OnClick="btnDelete_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="AudiFlowStep" DataField="AudiFlowStep" SortField="AudiFlowStep" HeaderText="步骤" Width="60px" />
                                <f:RenderField ColumnID="AuditFlowName" DataField="AuditFlowName" HeaderText="步骤名称" Width="160px" />
                                <f:TemplateField ColumnID="RoleId" HeaderText="审批角色" Width="240px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label8" runat="server" Text='<%# ConvertRole(Eval("RoleId")) %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:CheckBoxField ColumnID="IsFlowEnd" DataField="IsFlowEnd" RenderAsStaticField="true" HeaderText="流程结束" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="审批步骤" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="600px" Height="360px">
        </f:Window>
    </form>
</body>
</html>
