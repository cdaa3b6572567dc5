<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingPlan.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingPlan.UsingPlan" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UsingPlan</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="UsingPlanId" DataIDField="UsingPlanId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnRowCommand="Grid1_RowCommand" OnRowDataBound="Grid1_RowDataBound" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                        <Columns>
                            <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                                <ItemTemplate>
                                    <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>' />
                                </ItemTemplate>
                            </f:TemplateField>
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:Label ID="txt112" runat="server" />
                                    <f:RadioButtonList ID="rblUsed" Label="已使用" AutoPostBack="true" OnSelectedIndexChanged="rblUsed_SelectedIndexChanged" runat="server">
                                        <f:RadioItem Text="未领用" Value="0" Selected="true" />
                                        <f:RadioItem Text="已领用" Value="1" />
                                        <f:RadioItem Text="已取消" Value="2" />
                                    </f:RadioButtonList>
                                    <f:Label ID="Label1" runat="server" />
                                    <f:DropDownList ID="drpProjectId" Label="项目" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                                    <f:TextBox ID="txtWeldName" Label="焊材名称" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtUsingMan" Label="领料人" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtInputMan" Label="录入人" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtUsingUnit" Label="领用单位" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:Button ID="btnSelect" Text="选择" OnClick="btnSelect_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                                    <f:Button ID="btnImport" Text="导入" OnClick="btnImport_Click" runat="server" />
                                    <f:Button ID="btnConfirm" Text="确认" OnClick="btnConfirm_Click" runat="server" />
                                    <f:Button ID="btnAudit" Text="审核" OnClick="btnAudit_Click" runat="server" />
                                    <f:LinkButtonField ID="lbtnConfirmFinish" runat="server" />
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
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Window ID="Window2" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
            <f:Window ID="Window3" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                </Items>
            </f:Menu>
    </form>
</body>
</html>
