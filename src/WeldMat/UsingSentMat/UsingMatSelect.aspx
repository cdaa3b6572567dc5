<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingMatSelect.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.UsingtMatSelect" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UsingtMatSelect</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="UsingMatId" DataIDField="UsingMatId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand">
                        <Columns>
                            <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                                <ItemTemplate>
                                    <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>' />
                                </ItemTemplate>
                            </f:TemplateField>
                            <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="110px" />
                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="数量" Width="110px" />
                            <f:RenderField ColumnID="TwoAmount" DataField="TwoAmount" HeaderText="二次领用数量" Width="110px" />
                            <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="领用时间" Width="110px" />
                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="质保书编号" Width="110px" />
                            <f:RenderField ColumnID="Number" DataField="Number" HeaderText="自编号" Width="110px" />
                            <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="110px" />
                            <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="WelderCode" DataField="WelderCode" HeaderText="焊工号" Width="110px" />
                            <f:RenderField ColumnID="UsingManName" DataField="UsingManName" HeaderText="领料人" Width="110px" />
                            <f:RenderField ColumnID="TeamGroupName" DataField="TeamGroupName" HeaderText="班组" Width="110px" />
                            <f:RenderField ColumnID="InPutDate" DataField="InPutDate" HeaderText="录入日期" Width="110px" />
                            <f:RenderField ColumnID="InPutMan" DataField="InPutMan" HeaderText="录入人" Width="110px" />
                            <f:RenderField ColumnID="UsingUnit" DataField="UsingUnit" HeaderText="领用单位" Width="110px" />
                            <f:RenderField ColumnID="UnitStoreName" DataField="UnitStoreName" HeaderText="仓库" Width="110px" />
                            <f:LinkButtonField ID="lbtnPrint" ColumnID="print" HeaderText="打印" Text="打印" CommandName="print" Width="60px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtWelderCode" Label="焊工号" runat="server" />
                                    <f:TextBox ID="txtTeamGroup" Label="班组" runat="server" />
                                    <f:TextBox ID="txtProjectCode" Label="项目编号" runat="server" />
                                    <f:TextBox ID="txtWeldName" Label="焊材名称" runat="server" />
                                    <f:TextBox ID="txtJOT_ID" Label="焊口" runat="server" />
                                    <f:TextBox ID="txtUsingMan" Label="领料人" runat="server" />
                                    <f:TextBox ID="txtUsingUnit" Label="领用单位" runat="server" />
                                    <f:Button ID="btnSearch" Text="查询" OnClick="btnSearch_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnModify" Text="修改" OnClick="btnModify_Click" runat="server" />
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
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window2_Close" runat="server" />
    </form>
</body>
</html>
