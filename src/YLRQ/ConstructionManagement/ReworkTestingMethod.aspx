<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkTestingMethod.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.ReworkTestingMethod" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修检测方法</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="60px" Width="300px" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                                <f:RadioButtonList ID="rblIsEnter" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rblIsEnter_SelectedIndexChanged">
                                    <f:RadioItem Text="未录入" Value="1" Selected="true" />
                                    <f:RadioItem Text="已录入" Value="2" />
                                </f:RadioButtonList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="提交" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="返修检测方法" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" AllowCellEditing="true"
                            EnableRowClickEvent="true" OnRowClick="Grid1_RowClick" OnRowDataBound="Grid1_RowDataBound"
                            AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="90px" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="返修标记" Width="90px" />
                                <f:RenderField ColumnID="WME_ID" DataField="WME_ID" HeaderText="焊接方法" Width="140px">
                                    <Editor>
                                        <f:DropDownList ID="ddlWMECode" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="NDT_Codes" DataField="NDT_Codes" HeaderText="检测方法" Width="140px" />
                                <f:RenderField ColumnID="NDT_Ids" DataField="NDT_Ids" HeaderText="检测方法(选择)" Width="200px">
                                    <Editor>
                                        <f:DropDownBox ID="ddlNDTCodes" runat="server" EnableMultiSelect="true" DataControlID="Grid2" AutoPostBack="true" OnTextChanged="ddlNDTCodes_TextChanged">
                                            <PopPanel>
                                                <f:Grid ID="Grid2" runat="server" DataKeyNames="Ndt_Id" DataIDField="Ndt_Id" DataTextField="Ndt_NdtCode" Hidden="true">
                                                    <Columns>
                                                        <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" HeaderText="检测方法" />
                                                        <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" HeaderText="检测比例" />
                                                        <f:RenderField ColumnID="Ndt_Level" DataField="Ndt_Level" HeaderText="合格级别" />
                                                    </Columns>
                                                </f:Grid>
                                            </PopPanel>
                                        </f:DropDownBox>
                                    </Editor>
                                </f:RenderField>
                                <f:CheckBoxField ColumnID="Confirmation" DataField="Confirmation" HeaderText="已确认" RenderAsStaticField="true" Width="70px" />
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
                <f:Panel ID="panelBottomRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid3" runat="server" Title="焊缝的检测方法" DataKeyNames="Ndt_Id" DataIDField="Ndt_Id">
                            <Columns>
                                <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" HeaderText="检测方法" Width="120px" />
                                <f:RenderField ColumnID="Ndt_NdtName" DataField="Ndt_NdtName" HeaderText="名称" Width="160px" />
                                <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" HeaderText="检测比例" Width="100px" />
                                <f:RenderField ColumnID="Ndt_Level" DataField="Ndt_Level" HeaderText="合格级别" Width="100px" />
                                <f:RenderField ColumnID="Ndt_TestStandardCode" DataField="Ndt_TestStandardCode" HeaderText="检测标准" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="900px" Height="500px" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
