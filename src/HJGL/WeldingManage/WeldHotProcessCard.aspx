<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldHotProcessCard.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldHotProcessCard" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldHotProcessCard</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="WeldHpcId" DataIDField="WeldHpcId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="WeldHpcId" OnFilterChange="Grid1_FilterChange" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtHpcCode" Label="工艺卡编号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtUnitName" Label="单位" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                                <f:Button ID="btnAddFinalFile" Text="归档" OnClick="btnAddFinalFile_Click" runat="server" />
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="HpcCode" DataField="HpcCode" SortField="HpcCode" HeaderText="热处理工艺卡编号" Width="110px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="单位" Width="110px" />
                        <f:RenderField ColumnID="shejiwj" DataField="shejiwj" SortField="shejiwj" HeaderText="设计文件" Width="110px" />
                        <f:RenderField ColumnID="STE_Name" DataField="STE_Name" SortField="STE_Name" HeaderText="材质" Width="110px" />
                        <f:RenderField ColumnID="guandaogg" DataField="guandaogg" SortField="guandaogg" HeaderText="管道规格" Width="110px" />
                        <f:RenderField ColumnID="bzPersonName" DataField="bzPersonName" SortField="bzPersonName" HeaderText="编制人" Width="110px" />
                        <f:TemplateField ColumnID="tflblNumber" HeaderText="lblNumber" Width="100px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                    </Columns>
                    <PageItems>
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
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
