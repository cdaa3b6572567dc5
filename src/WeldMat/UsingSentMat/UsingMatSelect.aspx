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
                            <f:RowNumberField />
                            <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="UsePosition" Width="110px" />
                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="Amount" Width="110px" />
                            <f:RenderField ColumnID="TwoAmount" DataField="TwoAmount" HeaderText="TwoAmount" Width="110px" />
                            <f:RenderField ColumnID="UsingMan" DataField="UsingMan" HeaderText="UsingMan" Width="110px" />
                            <f:RenderField ColumnID="UsingDate" DataField="UsingDate" HeaderText="UsingDate" Width="110px" />
                            <f:RenderField ColumnID="Warrantybook" DataField="Warrantybook" HeaderText="Warrantybook" Width="110px" />
                            <f:RenderField ColumnID="Number" DataField="Number" HeaderText="Number" Width="110px" />
                            <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                            <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="ProjectName" Width="110px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="WeldCode" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="WeldName" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="WeldSpec" Width="110px" />
                            <f:RenderField ColumnID="WelderCode" DataField="WelderCode" HeaderText="WelderCode" Width="110px" />
                            <f:RenderField ColumnID="UsingManName" DataField="UsingManName" HeaderText="UsingManName" Width="110px" />
                            <f:RenderField ColumnID="TeamGroupName" DataField="TeamGroupName" HeaderText="TeamGroupName" Width="110px" />
                            <f:RenderField ColumnID="InPutDate" DataField="InPutDate" HeaderText="InPutDate" Width="110px" />
                            <f:RenderField ColumnID="InPutMan" DataField="InPutMan" HeaderText="InPutMan" Width="110px" />
                            <f:RenderField ColumnID="UsingUnit" DataField="UsingUnit" HeaderText="UsingUnit" Width="110px" />
                            <f:RenderField ColumnID="UnitStoreName" DataField="UnitStoreName" HeaderText="UnitStoreName" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtWelderCode" Label="txtWelderCode" runat="server" />
                                    <f:TextBox ID="txtTeamGroup" Label="txtTeamGroup" runat="server" />
                                    <f:TextBox ID="txtProjectCode" Label="txtProjectCode" runat="server" />
                                    <f:TextBox ID="txtWeldName" Label="txtWeldName" runat="server" />
                                    <f:TextBox ID="txtJOT_ID" Label="txtJOT_ID" runat="server" />
                                    <f:TextBox ID="txtUsingMan" Label="txtUsingMan" runat="server" />
                                    <f:TextBox ID="txtUsingUnit" Label="txtUsingUnit" runat="server" />
                                    <f:Button ID="btnSearch" Text="btnSearch" OnClick="btnSearch_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnModify" Text="btnModify" OnClick="btnModify_Click" runat="server" />
                                    <asp:Label ID="lblNumber" Label="lblNumber" runat="server" />
                                    <f:LinkButtonField ID="lbtnPrint" runat="server" />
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
