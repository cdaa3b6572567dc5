<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProcessCard.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.BaseInfo.HotProcessCard" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>热处理工艺卡目录</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="热处理工艺卡目录" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="HpcId" DataIDField="HpcId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>

                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />

                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="shejiwj" DataField="shejiwj" SortField="shejiwj" HeaderText="设计文件" Width="120px" />
                        <f:RenderField ColumnID="STE_Name" DataField="STE_Name" SortField="STE_Name" HeaderText="管道材质" Width="110px" />
                        <f:RenderField ColumnID="guandaogg" DataField="guandaogg" SortField="guandaogg" HeaderText="管道规格" Width="100px" />
                        <f:RenderField ColumnID="jietouxs" DataField="jietouxs" SortField="jietouxs" HeaderText="接头形式" Width="100px" />
                        <f:RenderField ColumnID="yijuhanpin" DataField="yijuhanpin" SortField="yijuhanpin" HeaderText="依据焊评" Width="100px" />
                        <f:RenderField ColumnID="kzxtxh" DataField="kzxtxh" SortField="kzxtxh" HeaderText="控制系统型号" Width="110px" />
                        <f:RenderField ColumnID="jiareqixh" DataField="jiareqixh" SortField="jiareqixh" HeaderText="加热器型号" Width="110px" />
                        <f:RenderField ColumnID="cewenyq" DataField="cewenyq" SortField="cewenyq" HeaderText="测温要求" Width="100px" />
                        <f:RenderField ColumnID="buchangdx" DataField="buchangdx" SortField="buchangdx" HeaderText="补偿导线" Width="100px" />
                        <f:RenderField ColumnID="jiaredaigd" DataField="jiaredaigd" SortField="jiaredaigd" HeaderText="加热带规格" Width="100px" />
                        <f:RenderField ColumnID="bwkuandu" DataField="bwkuandu" SortField="bwkuandu" HeaderText="保温宽度" Width="90px" />
                        <f:RenderField ColumnID="bwcailao" DataField="bwcailao" SortField="bwcailao" HeaderText="保温材料" Width="90px" />
                        <f:RenderField ColumnID="bwdianshu" DataField="bwdianshu" SortField="bwdianshu" HeaderText="测温点数" Width="90px" />
                        <f:RenderField ColumnID="hanhouchl" DataField="hanhouchl" SortField="hanhouchl" HeaderText="焊后处理" Width="100px" />
                        <f:RenderField ColumnID="jiaresd" DataField="jiaresd" SortField="jiaresd" HeaderText="加热速度" Width="90px" />
                        <f:RenderField ColumnID="bwwendu" DataField="bwwendu" SortField="bwwendu" HeaderText="保温温度" Width="90px" />
                        <f:RenderField ColumnID="bwshijian" DataField="bwshijian" SortField="bwshijian" HeaderText="保温时间" Width="90px" />
                        <f:RenderField ColumnID="lenquesd" DataField="lenquesd" SortField="lenquesd" HeaderText="冷却速度" Width="90px" />
                        <f:RenderField ColumnID="ewailq" DataField="ewailq" SortField="ewailq" HeaderText="额外冷却" Width="90px" />
                        <f:RenderField ColumnID="qishuyq" DataField="qishuyq" SortField="qishuyq" HeaderText="其他要求" ExpandUnusedSpace="true" />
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
        <f:Window ID="Window1" Title="热处理工艺卡" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" CloseAction="HidePostBack" IsModal="true"
            Width="1000px" Height="620px">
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
