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
                                    <f:DropDownList ID="drpProjectId" Label="drpProjectId" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                        <Items>
                            <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" Width="220px" EnableNodeEvent="true" OnNodeCommand="tvControlItem_NodeCommand" />
                            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                                <Items>
                                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="UsingMatId" DataIDField="UsingMatId" EnableCheckBoxSelect="true" EnableMultiSelect="true" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                                        <Columns>
                                            <f:RowNumberField />
                                            <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="UsePosition" Width="110px" />
                                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="WeldName" Width="110px" />
                                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="WeldCode" Width="110px" />
                                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="WeldSpec" Width="110px" />
                                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="Amount" Width="110px" />
                                            <f:RenderField ColumnID="TwoAmount" DataField="TwoAmount" HeaderText="TwoAmount" Width="110px" />
                                            <f:RenderField ColumnID="UsingMan" DataField="UsingMan" HeaderText="UsingMan" Width="110px" />
                                            <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="UsingDate" Width="110px" />
                                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="Warrantybook" Width="110px" />
                                            <f:RenderField ColumnID="Number" DataField="Number" HeaderText="Number" Width="110px" />
                                            <f:RenderField ColumnID="RecycleAmount" DataField="RecycleAmount" HeaderText="RecycleAmount" Width="110px" />
                                            <f:RenderField ColumnID="RecycleDate" DataField="RecycleDate" HeaderText="RecycleDate" Width="110px" />
                                            <f:RenderField ColumnID="StoreName" DataField="StoreName" HeaderText="StoreName" Width="110px" />
                                            <f:RenderField ColumnID="RecycleMan" DataField="RecycleMan" HeaderText="RecycleMan" Width="110px" />
                                            <f:RenderField ColumnID="ReturnMatTop" DataField="ReturnMatTop" HeaderText="ReturnMatTop" Width="110px" />
                                            <f:RenderField ColumnID="IsOnTime" DataField="IsOnTime" HeaderText="IsOnTime" Width="110px" />
                                            <f:RenderField ColumnID="IsRecycleMat" DataField="IsRecycleMat" HeaderText="IsRecycleMat" Width="110px" />
                                        </Columns>
                                        <Toolbars>
                                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                                <Items>
                                                    <f:TextBox ID="txtWelderCode" Label="txtWelderCode" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                    <f:TextBox ID="txtWeldName" Label="txtWeldName" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                    <f:TextBox ID="txtUsingMan" Label="txtUsingMan" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                                </Items>
                                            </f:Toolbar>
                                            <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                                <Items>
                                                    <f:Label ID="Label1" Label="Label1" runat="server" />
                                                    <asp:Label ID="lblNumber" Label="lblNumber" runat="server" />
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
                    <f:MenuButton ID="btnMenuRecycleMat" Text="btnMenuRecycleMat" OnClick="btnMenuRecycleMat_Click" runat="server" />
                    <f:MenuButton ID="btnRecycleFind" Text="btnRecycleFind" OnClick="btnRecycleFind_Click" runat="server" />
                </Items>
            </f:Menu>
    </form>
</body>
</html>
