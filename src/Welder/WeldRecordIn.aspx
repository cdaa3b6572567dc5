<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldRecordIn.aspx.cs" Inherits="FineUIPro.Web.Welder.WeldRecordIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊绩记录导入</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊绩记录" ShowHeader="false" ShowBorder="true"
                    DataKeyNames="WeldRecordInId" DataIDField="WeldRecordInId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:FileUpload ID="FileExcel" Label="Excel文件" LabelWidth="80px" Width="360px" runat="server" />
                                <f:Button ID="imgbtnImport" Text="导入" Icon="PageExcel" OnClick="imgbtnImport_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="imgbtnUpload" Text="模板下载" Icon="PageWhiteExcel" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="imgbtnUpload_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWelderName" Label="焊工姓名" LabelWidth="80px" Width="200px" runat="server" />
                                <f:TextBox ID="txtWelderCode" Label="焊工代号" LabelWidth="80px" Width="200px" runat="server" />
                                <f:Button ID="btnFind" Text="查询" Icon="SystemSearch" OnClick="btnFind_Click" runat="server" />
                                <f:DatePicker ID="txtYear" Label="年份" LabelWidth="50px" Width="160px" DateFormatString="yyyy" runat="server" />
                                <f:Button ID="btnOut" Text="打印焊绩记录" Icon="Printer" OnClick="btnOut_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField HeaderText="序号" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工代号" Width="100px" />
                        <f:RenderField ColumnID="WED_Name" DataField="WED_Name" HeaderText="焊工姓名" Width="100px" />
                        <f:RenderField ColumnID="IdentityCard" DataField="IdentityCard" HeaderText="身份证号" Width="160px" />
                        <f:RenderField ColumnID="WeldMothed" DataField="WeldMothed" HeaderText="焊接方法" Width="90px" />
                        <f:RenderField ColumnID="QualifiedProjectCode" DataField="QualifiedProjectCode" HeaderText="合格项目" Width="180px" />
                        <f:RenderField ColumnID="WeldingDate" DataField="WeldingDate" HeaderText="焊接日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="100px" />
                        <f:RenderField ColumnID="WeldJoint" DataField="WeldJoint" HeaderText="焊口" ExpandUnusedSpace="true" />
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
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" EnablePostBack="true" ConfirmText="删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
        <f:Window ID="Window1" Title="打印" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" CloseAction="Hide" Width="1000px" Height="600px">
        </f:Window>
    </form>
</body>
</html>
