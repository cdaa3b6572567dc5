<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldInfo.aspx.cs" Inherits="FineUIPro.Web.WeldMat.BaseInfo.WeldInfo" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldInfo</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Items>
                    <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" DataKeyNames="WeldId" DataIDField="WeldId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" OnFilterChange="Grid1_FilterChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowClickEvent="true" OnRowClick="Grid1_RowClick">
                        <Columns>
                            <f:RowNumberField />
                            <f:RenderField ColumnID="WeldCode" DataField="WeldCode" HeaderText="焊材编号" Width="110px" />
                            <f:RenderField ColumnID="WeldName" DataField="WeldName" HeaderText="焊材名称" Width="110px" />
                            <f:RenderField ColumnID="WeldSpec" DataField="WeldSpec" HeaderText="规格" Width="110px" />
                            <f:RenderField ColumnID="SteelType" DataField="SteelType" HeaderText="钢材类型" Width="110px" />
                            <f:RenderField ColumnID="ConvertValue" DataField="ConvertValue" HeaderText="换算值" Width="110px" />
                            <f:RenderField ColumnID="WarnAmount" DataField="WarnAmount" HeaderText="警戒数量" Width="110px" />
                            <f:RenderField ColumnID="WeldTypeName" DataField="WeldTypeName" HeaderText="焊材类型" Width="110px" />
                            <f:RenderField ColumnID="WeldUnit" DataField="WeldUnit" HeaderText="单位" Width="110px" />
                            <f:RenderField ColumnID="CreateMan" DataField="CreateMan" HeaderText="创建人" Width="110px" />
                            <f:RenderField ColumnID="ModifyMan" DataField="ModifyMan" HeaderText="修改人" Width="110px" />
                        </Columns>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                <Items>
                                    <f:TextBox ID="txtCode" Label="编号" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:TextBox ID="txtName" Label="名称" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                    <f:Button ID="btnIn" Text="导入" OnClick="btnIn_Click" runat="server" />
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
                    <f:SimpleForm ID="SimpleForm1" runat="server" ShowBorder="true" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" >
                        <Items>
                            <f:HiddenField ID="hfFormID" runat="server" />
                            <f:TextBox ID="txtWeldCode" Label="焊材编号" runat="server" />
                            <f:TextBox ID="txtWeldName" Label="焊材名称" runat="server" />
                            <f:DropDownList ID="drpWeldTypeId" Label="焊材类型" AutoPostBack="true" OnSelectedIndexChanged="drpWeldTypeId_SelectedIndexChanged" runat="server" />
                            <f:DropDownList ID="drpWeldSpec" Label="规格" runat="server" />
                            <f:TextBox ID="txtWeldUnit" Label="单位" runat="server" />
                            <f:DropDownList ID="ddlSteelType" Label="钢材类型" runat="server" />
                            <f:NumberBox ID="txtConvertValue" Label="换算值" runat="server" />
                            <f:NumberBox ID="txtWarnAmount" Label="警戒数量" runat="server" />
                        </Items>
                        <Toolbars>
                            <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                <Items>
                                    <f:Button ID="btnDelete" Text="删除" OnClick="btnDelete_Click" runat="server" />
                                    <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                    <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                </Items>
                            </f:Toolbar>
                        </Toolbars>
                    </f:SimpleForm>
                </Items>
            </f:Panel>
            <f:Window ID="Window1" Title="" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Top" IsModal="true" Width="1000px" Height="600px" OnClose="Window1_Close" runat="server" />
            <f:Menu ID="Menu1" runat="server">
                <Items>
                    <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                    <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
                </Items>
            </f:Menu>
        <script type="text/javascript">
            // After a save or delete the page asks for a fresh form; the server has already emptied it.
            function onNewButtonClick() {
            }
        </script>
    </form>
</body>
</html>
