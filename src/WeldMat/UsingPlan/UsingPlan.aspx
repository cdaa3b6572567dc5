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
                            <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目编号" Width="90px" />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="90px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="90px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="90px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="90px" />
                            <f:RenderField ColumnID="UsePosition" DataField="UsePosition" HeaderText="使用位置" Width="90px" />
                            <f:RenderField ColumnID="UsingUnit" DataField="UsingUnit" HeaderText="领用单位" Width="90px" />
                            <f:RenderField ColumnID="TeamGroupName" DataField="TeamGroupName" HeaderText="班组" Width="90px" />
                            <f:RenderField ColumnID="STE_Name" DataField="STE_Name" HeaderText="材质" Width="90px" />
                            <f:RenderField ColumnID="Amount" DataField="Amount" HeaderText="计划数量" Width="90px" />
                            <f:RenderField ColumnID="UsedAmount" DataField="UsedAmount" HeaderText="实用数量" Width="90px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="90px" />
                            <f:RenderField ColumnID="UsingManOneName" DataField="UsingManOneName" HeaderText="领料人" Width="90px" />
                            <f:RenderField ColumnID="InPutMan" DataField="InPutMan" HeaderText="录入人" Width="90px" />
                            <f:RenderField ColumnID="InPutDate" DataField="InPutDate" HeaderText="录入日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                            <f:RenderField ColumnID="OrderDate" DataField="OrderDate" HeaderText="领用日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                            <f:RenderField ColumnID="OrderTime" DataField="OrderTime" HeaderText="领用时间段" Width="90px" />
                            <f:RenderField ColumnID="IsSteelStru" DataField="IsSteelStru" HeaderText="钢结构" Width="90px" />
                            <f:RenderField ColumnID="IsSubmit" DataField="IsSubmit" HeaderText="已提交" Width="90px" />
                            <f:RenderField ColumnID="IsCancel" DataField="IsCancel" HeaderText="已取消" Width="90px" />
                            <f:RenderField ColumnID="CancelDate" DataField="CancelDate" HeaderText="取消日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                            <f:RenderField ColumnID="IsFinish" DataField="IsFinish" HeaderText="已完结" Width="90px" />
                            <f:CheckBoxField ColumnID="WelderAudit" DataField="WelderAudit" HeaderText="焊工计划审核" Width="100px" RenderAsStaticField="false" />
                            <f:LinkButtonField ID="lbtnConfirmFinish" ColumnID="ConfirmFinish" HeaderText="完结" Text="确认完结" CommandName="ConfirmFinish" Width="80px" />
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
