<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DataIn.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.DataIn.DataIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DataIn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownList ID="drpInstallation" runat="server" Label="Installation" />
                <f:FileUpload ID="FileExcel" runat="server" />
                <f:Button ID="imgbtnImport" runat="server" Text="导入" OnClick="imgbtnImport_Click" />
                <f:CheckBox ID="ckUpdate" runat="server" Label="更新已有" />
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:Button ID="btnAllDelete" runat="server" Text="AllDelete" OnClick="btnAllDelete_Click" />
                <f:Button ID="imgbtnUpload" runat="server" Text="模板下载" OnClick="imgbtnUpload_Click" />
                <f:Button ID="lkAchievements" runat="server" Text="模板" OnClick="lkAchievements_Click" />
                <f:TextBox ID="txtValue1" runat="server" Label="Value1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtValue2" runat="server" Label="Value2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtValue3" runat="server" Label="Value3" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtValue4" runat="server" Label="Value4" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtToopValue" runat="server" Label="ToopValue" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="DataIn" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="TempId" DataIDField="TempId" OnRowDoubleClick="Grid1_RowDoubleClick" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="RowNo" DataField="RowNo" FieldType="String" HeaderText="RowNo" />
                        <f:RenderField ColumnID="ToopValue" DataField="ToopValue" FieldType="String" HeaderText="ToopValue" />
                        <f:RenderField ColumnID="Value1" DataField="Value1" FieldType="String" HeaderText="Value1" />
                        <f:RenderField ColumnID="Value2" DataField="Value2" FieldType="String" HeaderText="Value2" />
                        <f:RenderField ColumnID="Value3" DataField="Value3" FieldType="String" HeaderText="Value3" />
                        <f:RenderField ColumnID="Value4" DataField="Value4" FieldType="String" HeaderText="Value4" />
                        <f:RenderField ColumnID="Value5" DataField="Value5" FieldType="String" HeaderText="Value5" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
                <f:Label ID="lbDataCout" runat="server" Label="DataCout" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" runat="server" Text="MenuEdit" EnablePostBack="true" OnClick="btnMenuEdit_Click" />
                <f:MenuButton ID="btnMenuDelete" runat="server" Text="MenuDelete" EnablePostBack="true" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
