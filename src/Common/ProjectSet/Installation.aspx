<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Installation.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.Installation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>装置信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" Title="项目" Width="260px" ShowHeader="true" ShowBorder="true" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectId" Label="项目" LabelWidth="50px" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="trProjects" ShowHeader="false" ShowBorder="false" OnNodeCommand="trWBS_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowHeader="false" ShowBorder="false" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="装置" ShowHeader="true" ShowBorder="true"
                            DataKeyNames="InstallationId" DataIDField="InstallationId"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                                        <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" OnClick="btnEdit_Click" runat="server" />
                                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的装置？" OnClick="btnDelete_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="InstallationCode" DataField="InstallationCode" HeaderText="装置编号" Width="140px" />
                                <f:RenderField ColumnID="InstallationName" DataField="InstallationName" HeaderText="装置名称" Width="220px" />
                                <f:RenderField ColumnID="Def" DataField="Def" HeaderText="备注" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window3" Title="装置" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window3_Close" IsModal="true"
            CloseAction="HidePostBack" Width="600px" Height="320px">
        </f:Window>
        <f:Window ID="Window1" Title="装置" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="600px" Height="320px">
        </f:Window>
        <f:Window ID="Window2" Title="装置" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window2_Close" IsModal="true"
            CloseAction="HidePostBack" Width="600px" Height="320px">
        </f:Window>
    </form>
</body>
</html>
