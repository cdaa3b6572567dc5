<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessResult.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HotProessManage.HotProessResult" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>热处理结果</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" RegionPosition="Left" Width="260px" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="50px" EnableMultiSelect="true" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:RadioButtonList ID="rblPrint" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rblPrint_SelectedIndexChanged">
                                    <f:RadioItem Text="全部" Value="0" Selected="true" />
                                    <f:RadioItem Text="已打印" Value="1" />
                                    <f:RadioItem Text="未打印" Value="2" />
                                </f:RadioButtonList>
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" RegionPosition="Center" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="提交" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="热处理结果" ShowHeader="false" DataKeyNames="HotProessResultId,WeldingCode" DataIDField="HotProessResultId"
                            AllowCellEditing="true" AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                                                                <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" LabelWidth="80px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" />
                                        <f:RadioButtonList ID="rblHotIsOK" runat="server" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged">
                                            <f:RadioItem Text="未合格" Value="0" Selected="true" />
                                            <f:RadioItem Text="合格" Value="1" />
                                        </f:RadioButtonList>
                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="HotProessTrustCode" DataField="HotProessTrustCode" HeaderText="委托单号" Width="160px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="110px" />
                                <f:TemplateField ColumnID="ProessTypes" HeaderText="热处理类型" Width="140px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label8" runat="server" Text='<%# ConvertProessTypes(Eval("ProessTypes")) %>'></asp:Label>
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderCheckField ColumnID="HotIsOK" DataField="HotIsOK" HeaderText="合格" Width="60px" />
                                <f:RenderField ColumnID="HotResultDate" DataField="HotResultDate" HeaderText="热处理日期" Renderer="Date" ExpandUnusedSpace="true">
                                    <Editor>
                                        <f:DatePicker ID="txtHotResultDate" runat="server" DateFormatString="yyyy-MM-dd" />
                                    </Editor>
                                </f:RenderField>
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" Selected="true" />
                                    <f:ListItem Text="20" Value="20" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
