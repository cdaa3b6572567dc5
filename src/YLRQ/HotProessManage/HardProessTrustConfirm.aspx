<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessTrustConfirm.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HotProessManage.HardProessTrustConfirm" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>硬度委托确认</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" RegionPosition="Left" Width="300px" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtSearchNo" runat="server" Label="委托单号" LabelWidth="80px" AutoPostBack="true" OnTextChanged="Tree_TextChanged" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="80px" EnableMultiSelect="true" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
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
                                    <f:RadioItem Text="全部" Value="2" Selected="true" />
                                    <f:RadioItem Text="已打印" Value="1" />
                                    <f:RadioItem Text="未打印" Value="0" />
                                </f:RadioButtonList>
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" RegionPosition="Center" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="生成硬度委托" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false">
                            <Rows>
                                <f:FormRow>
                                    <Items>
                                        <f:TextBox ID="txtHotProessTrustCode" runat="server" Label="热处理委托单号" Readonly="true" />
                                        <f:TextBox ID="txtProjectName" runat="server" Label="工程名称" />
                                        <f:CheckBox ID="cbIsPrint" runat="server" Label="已打印" Readonly="true" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow>
                                    <Items>
                                        <f:TextBox ID="txtConstructionNo" runat="server" Label="施工号" />
                                        <f:TextBox ID="drpCH_TrustUnit" runat="server" Label="热处理委托单位" Readonly="true" />
                                        <f:TextBox ID="drpCH_TrustMan" runat="server" Label="热处理委托人" Readonly="true" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow>
                                    <Items>
                                        <f:DropDownList ID="drpUnit" runat="server" Label="硬度委托单位" />
                                        <f:DropDownList ID="drpTrustMan" runat="server" Label="硬度委托人" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Grid ID="Grid1" runat="server" Title="硬度委托明细" ShowHeader="false" DataKeyNames="HotProessTrustItemId,HotProessResultId,HotId,WeldingId,HotProessTrustId,WeldingCode,HardTestResultId" DataIDField="HotProessTrustItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            AllowCellEditing="true" OnRowDataBound="Grid1_RowDataBound" AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" LabelWidth="80px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" />
                                        <f:RadioButtonList ID="rblIsNeedHardTest" runat="server" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged">
                                            <f:RadioItem Text="未确认" Value="0" Selected="true" />
                                            <f:RadioItem Text="已确认" Value="1" />
                                        </f:RadioButtonList>
                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="110px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="100px" />
                                <f:RenderField ColumnID="TrustDate" DataField="TrustDate" HeaderText="热处理委托日期" Renderer="Date" Width="120px" />
                                <f:RenderCheckField ColumnID="IsNeedHardTest" DataField="IsNeedHardTest" HeaderText="需硬度检测" Width="90px" />
                                <f:RenderField ColumnID="CompleteDate" DataField="CompleteDate" HeaderText="热处理完成日期" Renderer="Date" ExpandUnusedSpace="true">
                                    <Editor>
                                        <f:DatePicker ID="txtCompleteDate" runat="server" DateFormatString="yyyy-MM-dd" />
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
