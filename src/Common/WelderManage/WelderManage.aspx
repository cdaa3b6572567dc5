<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderManage.aspx.cs" Inherits="FineUIPro.Web.common.WelderManage.WelderManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊工信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊工信息" ShowHeader="false" ShowBorder="true"
                    DataKeyNames="WED_ID" DataIDField="WED_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="WED_Code" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpUnitS" Label="单位" LabelWidth="50px" Width="260px" AutoPostBack="true" OnSelectedIndexChanged="drpUnitS_SelectedIndexChanged" runat="server" />
                                <f:TextBox ID="txtCodeS" Label="焊工代号" LabelWidth="80px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:Button ID="btnNew" Text="增加" Icon="Add" OnClick="btnNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtNameS" Label="姓名" LabelWidth="50px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:TextBox ID="txtWorkCodeS" Label="工作证号" LabelWidth="80px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:TextBox ID="txtClassS" Label="班组" LabelWidth="50px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnIn" Text="导入" Icon="PageExcel" OnClick="btnIn_Click" runat="server" />
                                <f:Button ID="btnOut" Text="导出" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnOut_Click" runat="server" />
                                <f:Button ID="btnPrint" Text="打印" Icon="Printer" OnClick="btnPrint_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField HeaderText="序号" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="单位" Width="200px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工代号" Width="100px" />
                        <f:RenderField ColumnID="WED_Name" DataField="WED_Name" SortField="WED_Name" HeaderText="姓名" Width="100px" />
                        <f:RenderField ColumnID="WED_Sex" DataField="WED_Sex" HeaderText="性别" Width="60px" />
                        <f:RenderField ColumnID="WED_Birthday" DataField="WED_Birthday" HeaderText="出生日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="WED_WorkCode" DataField="WED_WorkCode" HeaderText="工作证号" Width="100px" />
                        <f:RenderField ColumnID="WED_Class" DataField="WED_Class" HeaderText="班组" Width="100px" />
                        <f:RenderField ColumnID="RecordDate" DataField="RecordDate" HeaderText="登记日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="WED_IfOnGuard" DataField="WED_IfOnGuard" HeaderText="是否在岗" Width="80px" />
                        <f:ImageField ID="imgUrl" ColumnID="SignatureUrl" DataImageUrlField="SignatureUrl" HeaderText="照片" ImageWidth="40px" Width="80px" />
                        <f:RenderField ColumnID="WED_Remark" DataField="WED_Remark" HeaderText="备注" ExpandUnusedSpace="true" />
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
        <f:Window ID="WindowWelderSave" Title="焊工信息" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="900px" Height="560px">
        </f:Window>
        <f:Window ID="Window1" Title="焊工信息" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="1000px" Height="560px">
        </f:Window>
        <f:Window ID="WindowPersonQualifiedProject" Title="合格项目" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="900px" Height="500px">
        </f:Window>
        <f:Window ID="WindowWelderItem" Title="焊工资格" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="900px" Height="500px">
        </f:Window>
        <f:Window ID="WelderScoreEdit" Title="焊工违章" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="700px" Height="420px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="修改" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" EnablePostBack="true" ConfirmText="删除选中的焊工？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
