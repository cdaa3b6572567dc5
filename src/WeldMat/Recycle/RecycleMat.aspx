<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RecycleMat.aspx.cs" Inherits="FineUIPro.Web.WeldMat.Recycle.RecycleMat" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RecycleMat</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel2" runat="server" />
            <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Panel ID="panelLeftRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                        <Toolbars>
                            <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                                <Items>
                                    <f:DropDownList ID="drpProjectId" Label="项目" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                        <Items>
                            <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" Width="220px" EnableNodeEvent="true" OnNodeCommand="tvControlItem_NodeCommand" />
                            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                                <Items>
                                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="UsingMatId" DataIDField="UsingMatId" EnableCheckBoxSelect="true" EnableMultiSelect="true" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                                        <Columns>
                                            <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                                <ItemTemplate>
                                    <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>' />
                                </ItemTemplate>
                            </f:TemplateField>
                                            <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="110px" />
                                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="数量" Width="110px" />
                                            <f:RenderField ColumnID="TwoAmount" DataField="TwoAmount" HeaderText="二次领用数量" Width="110px" />
                                            <f:RenderField ColumnID="UsingMan" DataField="UsingMan" HeaderText="领料人" Width="110px" />
                                            <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="110px" />
                                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                                            <f:RenderField ColumnID="Number" DataField="Number" HeaderText="自编号" Width="110px" />
                                            <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="退回数量" Width="110px" />
                                            <f:RenderField ColumnID="RecycleDate" DataField="RecycleDate" HeaderText="退回时间" Width="110px" />
                                            <f:RenderField ColumnID="StoreName" DataField="StoreName" HeaderText="保管员" Width="110px" />
                                            <f:RenderField ColumnID="RecycleMan" DataField="RecycleMan" HeaderText="退料人" Width="110px" />
                                            <f:RenderField ColumnID="ReturnMatTop" DataField="ReturnMatTop" HeaderText="焊条头数量" Width="110px" />
                                            <f:RenderField ColumnID="IsOnTime" DataField="IsOnTime" HeaderText="超时" Width="110px" />
                                            <f:RenderField ColumnID="IsRecycleMat" DataField="IsRecycleMat" HeaderText="已退回" Width="110px" />
                                        </Columns>
                                        <Toolbars>
                                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                                <Items>
                                                    <f:TextBox ID="txtWelderCode" Label="焊工号" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                    <f:TextBox ID="txtWeldName" Label="焊材名称" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                    <f:TextBox ID="txtUsingMan" Label="领料人" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                                </Items>
                                            </f:Toolbar>
                                            <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                                <Items>
                                                    <f:Label ID="Label1" runat="server" />
                                                    <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                                    <f:ToolbarText ID="ToolbarText1" runat="server" />
                                                    <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                                        <f:ListItem Text="10" Value="10" />
                                                        <f:ListItem Text="15" Value="15" />
                                                        <f:ListItem Text="20" Value="20" />
                                                        <f:ListItem Text="50" Value="50" />
                                                    </f:DropDownList>
                                                </Items>
                                            </f:Toolbar>
                                        </Toolbars>
                                    </f:Grid>
                                </Items>
                            </f:Panel>
                        </Items>
                    </f:Panel>
                </Items>
            </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window3" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window3_Close" runat="server" />
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuRecycleMat" Text="退料" OnClick="btnMenuRecycleMat_Click" runat="server" />
                    <f:MenuButton ID="btnRecycleFind" Text="查找" OnClick="btnRecycleFind_Click" runat="server" />
                </Items>
            </f:Menu>
    </form>
</body>
</html>
