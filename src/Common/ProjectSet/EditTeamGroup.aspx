<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditTeamGroup.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.EditTeamGroup" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>班组</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Form ID="SimpleForm1" ShowBorder="true" ShowHeader="false" BodyPadding="10px" LabelWidth="90px" runat="server">
                    <Rows>
                        <f:FormRow>
                            <Items>
                                <f:DatePicker ID="txtInTime" Label="进场日期" runat="server" />
                                <f:DatePicker ID="txtOutTime" Label="出场日期" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:TextBox ID="txtPhone" Label="电话" MaxLength="15" runat="server" />
                                <f:DropDownList ID="drpUnitType" Label="单位类型" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:TextArea ID="txtProjectRange" Label="施工范围" Height="60px" runat="server" />
                            </Items>
                        </f:FormRow>
                    </Rows>
                </f:Form>
                <f:Grid ID="Grid2" runat="server" Title="班组" ShowHeader="true" ShowBorder="true" BoxFlex="1"
                    DataKeyNames="TeamGroupId" DataIDField="TeamGroupId" AllowCellEditing="true" ClicksToEdit="1"
                    EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" OnSort="Grid2_Sort" OnPreDataBound="Grid2_PreDataBound">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnNew2" Text="新增" Icon="Add" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnDelete2" Text="删除" Icon="Delete" EnablePostBack="false" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="TeamGroupCode" DataField="TeamGroupCode" SortField="TeamGroupCode" HeaderText="班组编号" Width="140px">
                            <Editor>
                                <f:TextBox ID="txtTeamGroupCode" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="TeamGroupName" DataField="TeamGroupName" HeaderText="班组名称" Width="200px">
                            <Editor>
                                <f:TextBox ID="txtTeamGroupName" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true">
                            <Editor>
                                <f:TextBox ID="txtRemark" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Width="60px" Text="删除" EnablePostBack="false" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
