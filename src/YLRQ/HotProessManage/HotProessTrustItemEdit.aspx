<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessTrustItemEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HotProessManage.HotProessTrustItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>选择热处理焊缝</title>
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
                        <f:Grid ID="Grid1" runat="server" Title="需热处理的焊缝" ShowHeader="false" DataKeyNames="HotId,WeldingId,DReportID" DataIDField="HotId"
                            EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:TextBox ID="txtJointNo" runat="server" Label="焊缝编号" LabelWidth="80px" AutoPostBack="true" OnTextChanged="Tree_TextChanged" />
                                        <f:Label ID="ww" runat="server" Text="焊接：" />
                                        <f:RadioButtonList ID="rblIsWeld" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rblIsWeld_SelectedIndexChanged">
                                            <f:RadioItem Text="全部" Value="2" Selected="true" />
                                            <f:RadioItem Text="已焊" Value="1" />
                                            <f:RadioItem Text="未焊" Value="0" />
                                        </f:RadioButtonList>
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnAccept" Text="确定" Icon="Accept" runat="server" OnClick="btnAccept_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="110px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="100px" />
                                <f:RenderField ColumnID="RepairNum" DataField="RepairNum" HeaderText="返修次数" Width="80px" />
                                <f:TemplateField ColumnID="WeldDate" HeaderText="焊接日期" Width="110px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label3" runat="server" Text='<%# ConvertWeldDate(Eval("HotId")) %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="ProessTypes" HeaderText="热处理类型" ExpandUnusedSpace="true">
                                    <ItemTemplate>
                                        <asp:Label ID="Label8" runat="server" Text='<%# ConvertProessTypes(Eval("HotId")) %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
