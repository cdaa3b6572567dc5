<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ElectrodeBakeRecord.aspx.cs" Inherits="FineUIPro.Web.WeldMat.MatBake.ElectrodeBakeRecord" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ElectrodeBakeRecord</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="ElectrodeID" DataIDField="ElectrodeID" EnableCheckBoxSelect="true" EnableMultiSelect="true" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="ElectrodeCode" DataField="ElectrodeCode" HeaderText="编号" Width="110px" />
                            <f:RenderField ColumnID="ElectrodeDate" DataField="ElectrodeDate" HeaderText="烘烤日期" Width="110px" />
                            <f:RenderField ColumnID="CompileDate" DataField="CompileDate" HeaderText="编制日期" Width="110px" />
                            <f:RenderField ColumnID="CompileManName" DataField="CompileManName" HeaderText="编制人" Width="110px" />
                            <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtElectrodeCode" Label="编号" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:DatePicker ID="txtStartTime" Label="开始日期" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:DatePicker ID="txtEndTime" Label="结束日期" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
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
            <f:Window ID="WindowEdit" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" runat="server" />
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                    <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
                </Items>
            </f:Menu>
    </form>
</body>
</html>
