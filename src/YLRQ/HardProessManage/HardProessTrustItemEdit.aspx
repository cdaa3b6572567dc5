<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessTrustItemEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HardProessManage.HardProessTrustItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>选择硬度委托焊缝</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" RegionPosition="Left" Width="240px" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldingCode" runat="server" Label="施工号" LabelWidth="60px" AutoPostBack="true" OnTextChanged="Tree_TextChanged" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" RegionPosition="Center" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="需硬度检测的焊缝" ShowHeader="false" DataKeyNames="HotId,HotProessTrustId,HotProessTrustItemId,HardProessTrustId" DataIDField="HotId"
                            EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:TextBox ID="txtJointNo" runat="server" Label="焊缝编号" LabelWidth="80px" AutoPostBack="true" OnTextChanged="Tree_TextChanged" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnAccept" Text="确定" Icon="Accept" runat="server" OnClick="btnAccept_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="110px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="100px" />
                                <f:RenderField ColumnID="HotTrustDate" DataField="HotTrustDate" HeaderText="热处理委托日期" Renderer="Date" Width="120px" />
                                <f:RenderField ColumnID="CompleteDate" DataField="CompleteDate" HeaderText="热处理完成日期" Renderer="Date" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                        <f:Label ID="Label8" runat="server" Text="勾选焊缝后点确定。" />
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
