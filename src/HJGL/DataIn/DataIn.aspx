<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DataIn.aspx.cs" Inherits="FineUIPro.Web.HJGL.DataIn.DataIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DataIn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server">
            <Items>
                <f:FileUpload ID="FileExcel" Label="Excel文件" runat="server" />
                <f:Button ID="imgbtnImport" Text="导入" OnClick="imgbtnImport_Click" runat="server" />
                <f:CheckBox ID="ckUpdate" Text="更新已有" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:Button ID="btnAllDelete" Text="全部删除" OnClick="btnAllDelete_Click" runat="server" />
                <f:Button ID="imgbtnUpload" Text="模板下载" OnClick="imgbtnUpload_Click" runat="server" />
                <f:Button ID="lkAchievements" Text="模板" OnClick="lkAchievements_Click" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="TempId" DataIDField="TempId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="TempId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtValue1" Label="单位代码" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtValue2" Label="装置代码" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtValue3" Label="管线号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtValue4" Label="焊口号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtToopValue" Label="错误信息" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:Label ID="lbDataCout" Label="错误行数" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="TempId" DataField="TempId" SortField="TempId" HeaderText="TempId" Width="110px" Hidden="true" />
                <f:RenderField ColumnID="RowNo" DataField="RowNo" SortField="RowNo" HeaderText="RowNo" Width="110px" />
                <f:RenderField ColumnID="Value1" DataField="Value1" SortField="Value1" HeaderText="Value1" Width="110px" />
                <f:RenderField ColumnID="Value2" DataField="Value2" SortField="Value2" HeaderText="Value2" Width="110px" />
                <f:RenderField ColumnID="Value3" DataField="Value3" SortField="Value3" HeaderText="Value3" Width="110px" />
                <f:RenderField ColumnID="Value4" DataField="Value4" SortField="Value4" HeaderText="Value4" Width="110px" />
                <f:RenderField ColumnID="Value5" DataField="Value5" SortField="Value5" HeaderText="Value5" Width="110px" />
                <f:RenderField ColumnID="Value6" DataField="Value6" SortField="Value6" HeaderText="Value6" Width="110px" />
                <f:RenderField ColumnID="Value7" DataField="Value7" SortField="Value7" HeaderText="Value7" Width="110px" />
                <f:RenderField ColumnID="Value8" DataField="Value8" SortField="Value8" HeaderText="Value8" Width="110px" />
                <f:RenderField ColumnID="Value9" DataField="Value9" SortField="Value9" HeaderText="Value9" Width="110px" />
                <f:RenderField ColumnID="Value10" DataField="Value10" SortField="Value10" HeaderText="Value10" Width="110px" />
                <f:RenderField ColumnID="Value11" DataField="Value11" SortField="Value11" HeaderText="Value11" Width="110px" />
                <f:RenderField ColumnID="Value12" DataField="Value12" SortField="Value12" HeaderText="Value12" Width="110px" />
                <f:RenderField ColumnID="Value13" DataField="Value13" SortField="Value13" HeaderText="Value13" Width="110px" />
                <f:RenderField ColumnID="Value14" DataField="Value14" SortField="Value14" HeaderText="Value14" Width="110px" />
                <f:RenderField ColumnID="Value15" DataField="Value15" SortField="Value15" HeaderText="Value15" Width="110px" />
                <f:RenderField ColumnID="Value16" DataField="Value16" SortField="Value16" HeaderText="Value16" Width="110px" />
                <f:RenderField ColumnID="Value17" DataField="Value17" SortField="Value17" HeaderText="Value17" Width="110px" />
                <f:RenderField ColumnID="Value18" DataField="Value18" SortField="Value18" HeaderText="Value18" Width="110px" />
                <f:RenderField ColumnID="Value19" DataField="Value19" SortField="Value19" HeaderText="Value19" Width="110px" />
                <f:RenderField ColumnID="Value20" DataField="Value20" SortField="Value20" HeaderText="Value20" Width="110px" />
                <f:RenderField ColumnID="Value21" DataField="Value21" SortField="Value21" HeaderText="Value21" Width="110px" />
                <f:RenderField ColumnID="Value22" DataField="Value22" SortField="Value22" HeaderText="Value22" Width="110px" />
                <f:RenderField ColumnID="Value23" DataField="Value23" SortField="Value23" HeaderText="Value23" Width="110px" />
                <f:RenderField ColumnID="Value24" DataField="Value24" SortField="Value24" HeaderText="Value24" Width="110px" />
                <f:RenderField ColumnID="Value25" DataField="Value25" SortField="Value25" HeaderText="Value25" Width="110px" />
                <f:RenderField ColumnID="Value26" DataField="Value26" SortField="Value26" HeaderText="Value26" Width="110px" />
                <f:RenderField ColumnID="Value27" DataField="Value27" SortField="Value27" HeaderText="Value27" Width="110px" />
                <f:RenderField ColumnID="Value28" DataField="Value28" SortField="Value28" HeaderText="Value28" Width="110px" />
                <f:RenderField ColumnID="Value29" DataField="Value29" SortField="Value29" HeaderText="Value29" Width="110px" />
                <f:RenderField ColumnID="Value30" DataField="Value30" SortField="Value30" HeaderText="Value30" Width="110px" />
                <f:RenderField ColumnID="Value31" DataField="Value31" SortField="Value31" HeaderText="Value31" Width="110px" />
                <f:RenderField ColumnID="Value32" DataField="Value32" SortField="Value32" HeaderText="Value32" Width="110px" />
                <f:RenderField ColumnID="Value33" DataField="Value33" SortField="Value33" HeaderText="Value33" Width="110px" />
                <f:RenderField ColumnID="Value34" DataField="Value34" SortField="Value34" HeaderText="Value34" Width="110px" />
                <f:RenderField ColumnID="Value35" DataField="Value35" SortField="Value35" HeaderText="Value35" Width="110px" />
                <f:RenderField ColumnID="Value36" DataField="Value36" SortField="Value36" HeaderText="Value36" Width="110px" />
                <f:RenderField ColumnID="Value37" DataField="Value37" SortField="Value37" HeaderText="Value37" Width="110px" />
                <f:RenderField ColumnID="Value38" DataField="Value38" SortField="Value38" HeaderText="Value38" Width="110px" />
                <f:RenderField ColumnID="Value39" DataField="Value39" SortField="Value39" HeaderText="Value39" Width="110px" />
                <f:RenderField ColumnID="Value40" DataField="Value40" SortField="Value40" HeaderText="Value40" Width="110px" />
                <f:RenderField ColumnID="ToopValue" DataField="ToopValue" SortField="ToopValue" HeaderText="ToopValue" Width="110px" />
            </Columns>
            <PageItems>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </PageItems>
        </f:Grid>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
