<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessResult.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HardProessManage.HardProessResult" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>硬度检测结果</title>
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
                        <f:Grid ID="Grid1" runat="server" Title="硬度检测结果" ShowHeader="false" DataKeyNames="HardProessResultId,HotId,WeldingCode" DataIDField="HardProessResultId"
                            AllowCellEditing="true" AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                                    <Items>
                                        <f:HiddenField ID="hdIndex" runat="server" />
                                        <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" LabelWidth="80px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" />
                                        <f:RadioButtonList ID="rblIsOk" runat="server" AutoPostBack="true" OnSelectedIndexChanged="TextBox_TextChanged">
                                            <f:RadioItem Text="未录入" Value="0" Selected="true" />
                                            <f:RadioItem Text="已录入" Value="1" />
                                        </f:RadioButtonList>
                                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="HardProessTrustCode" DataField="HardProessTrustCode" HeaderText="委托单号" Width="160px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="110px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" HeaderText="材质" Width="100px" />
                                <f:RenderCheckField ColumnID="IsOK1" DataField="IsOK1" HeaderText="合格" Width="60px" />
                                <f:RenderCheckField ColumnID="IsOK2" DataField="IsOK2" HeaderText="不合格" Width="70px" />
                                <f:RenderCheckField ColumnID="IsOK3" DataField="IsOK3" HeaderText="无需处理" Width="80px" />
                                <f:RenderField ColumnID="ResultDate" DataField="ResultDate" HeaderText="检测日期" Renderer="Date" Width="120px">
                                    <Editor>
                                        <f:DatePicker ID="txtResultDate" runat="server" DateFormatString="yyyy-MM-dd" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true">
                                    <Editor>
                                        <f:TextBox ID="txtRemark" runat="server" />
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
