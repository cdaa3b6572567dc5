<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkInputTestResults.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.ReworkInputTestResults" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修检测结果录入</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" RegionSplit="true" Width="300px" Title="项目" ShowBorder="true" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="50px" Width="280px" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                                <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="设备名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" Title="项目" OnNodeCommand="tvControlItem_NodeCommand" runat="server" ShowBorder="false" EnableCollapse="true" AutoLeafIdentification="true" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowHeader="false" ShowBorder="true" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtEntrustCode" runat="server" Label="委托单号" LabelWidth="80px" Width="220px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" />
                                <f:DropDownList ID="drpNdtType" runat="server" Label="检测方法" LabelWidth="80px" Width="200px" AutoPostBack="true" OnSelectedIndexChanged="drpNdtType_OnSelectedIndexChanged" />
                                <f:DropDownList ID="drpState" runat="server" Label="检测状态" LabelWidth="80px" Width="200px" AutoPostBack="true" OnSelectedIndexChanged="drpState_OnSelectedIndexChanged" />
                                <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" LabelWidth="80px" Width="220px" AutoPostBack="true" OnTextChanged="txtWeldingCode_TextChanged" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSee" Text="查看评定" Icon="Find" runat="server" OnClick="btnSee_Click" />
                                <f:Button ID="btnSave" Text="提交" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="返修检测结果录入" ShowHeader="false" DataKeyNames="ReworkId" DataIDField="ReworkId" AllowCellEditing="true" ClicksToEdit="1"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="100px" />
                                <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="施工单位" Width="120px" />
                                <f:RenderField ColumnID="EntrustCode" DataField="EntrustCode" SortField="EntrustCode" HeaderText="委托单号" Width="150px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="110px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="70px" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="返修标记" Width="70px" />
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="90px" />
                                <f:RenderField ColumnID="NdtCode" DataField="NdtCode" HeaderText="检测方法" Width="70px" />
                                <f:TemplateField ColumnID="DetectionStatus" HeaderText="检测状态" Width="330px">
                                    <ItemTemplate>
                                        <asp:RadioButtonList ID="cblCheckState" runat="server" ClientIDMode="AutoID" RepeatDirection="Horizontal" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="FilmNums" DataField="FilmNums" HeaderText="重拍/不合格底片" Width="110px" />
                                <f:RenderField ColumnID="EntrustPeopleName" DataField="EntrustPeopleName" HeaderText="委托人" Width="80px" />
                                <f:RenderField ColumnID="EntrustData" DataField="EntrustData" HeaderText="委托日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="FeedbackPeople" DataField="FeedbackPeople" HeaderText="反馈人" Width="90px">
                                    <Editor><f:TextBox ID="txtFeedbackPeople" runat="server" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="FeedbackData" DataField="FeedbackData" HeaderText="反馈时间" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                                    <Editor><f:DatePicker ID="txtFeedbackData" runat="server" /></Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="检测设备" Width="100px" />
                                <f:RenderField ColumnID="ShootMan" DataField="ShootMan" HeaderText="检测人" Width="80px" />
                                <f:CheckBoxField ColumnID="UnableCheck" DataField="UnableCheck" HeaderText="无法检测" Width="70px" />
                                <f:RenderField ColumnID="UnableCheckReason" DataField="UnableCheckReason" HeaderText="无法检测原因" Width="120px">
                                    <Editor><f:TextBox ID="txtUnableCheckReason" runat="server" /></Editor>
                                </f:RenderField>
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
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
        <f:Window ID="Window1" Title="查看" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="1200px" Height="620px"></f:Window>
    </form>
</body>
</html>
