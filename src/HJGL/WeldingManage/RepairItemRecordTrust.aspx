<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairItemRecordTrust.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.RepairItemRecordTrust" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RepairItemRecordTrust</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpIsProjectClosed" Label="drpIsProjectClosed" OnSelectedIndexChanged="drpIsProjectClosed_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownBox ID="DropDownBox1" Label="DropDownBox1" OnTextChanged="DropDownBox1_TextChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Form ID="SimpleForm2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label2" Label="Label2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:CheckBoxList ID="RadioButtonList1" Label="RadioButtonList1" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:RadioButtonList ID="rblIsTrust" Label="rblIsTrust" runat="server" />
                                <f:Label ID="lbDef" Label="lbDef" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                <f:Button ID="btnSave2" Text="btnSave2" OnClick="btnSave2_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="@KEY@" DataIDField="@KEY@" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="@KEY@" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" OnRowDataBound="Grid1_RowDataBound" runat="server">
                            <Columns>
                                @COLUMNS@
                                <f:TemplateField ColumnID="tflbExtendedNum" HeaderText="lbExtendedNum" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="lbExtendedNum" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tfLabel1" HeaderText="Label1" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label1" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="txtCheckPlace" DataField="txtCheckPlace" HeaderText="txtCheckPlace" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtCheckPlace" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="txtTrustRemark" DataField="txtTrustRemark" HeaderText="txtTrustRemark" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtTrustRemark" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="txtCheckPerson" DataField="txtCheckPerson" HeaderText="txtCheckPerson" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtCheckPerson" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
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
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuExtend" Text="btnMenuExtend" OnClick="btnMenuExtend_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
