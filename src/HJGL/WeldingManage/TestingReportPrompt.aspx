<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestingReportPrompt.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.TestingReportPrompt" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>TestingReportPrompt</title>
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
                                <f:DropDownList ID="drpNDT" Label="检测类型" OnSelectedIndexChanged="drpNDT_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpCompleteReport" Label="报告是否完成" OnSelectedIndexChanged="drpCompleteReport_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="BatchDetailId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                            <Columns>
                                <f:RenderField ColumnID="BatchDetailId" DataField="BatchDetailId" SortField="BatchDetailId" HeaderText="BatchDetailId" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="BatchId" DataField="BatchId" SortField="BatchId" HeaderText="BatchId" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" SortField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Hidden="true" Width="110px" />
                                <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="60px">
                                    <ItemTemplate>
                                        <asp:Label ID="labNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>' />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="NDT" DataField="NDT" SortField="NDT" HeaderText="NDT" Hidden="true" Width="110px" />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="110px" />
                                <f:RenderField ColumnID="BatchCode" DataField="BatchCode" SortField="BatchCode" HeaderText="批号" Width="110px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                                <f:RenderField ColumnID="NDTName" DataField="NDTName" SortField="NDTName" HeaderText="检测类型" Width="110px" />
                                <f:RenderField ColumnID="SubmitAskDate" DataField="SubmitAskDate" SortField="SubmitAskDate" HeaderText="提交日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
                                <f:RenderField ColumnID="AskCompleteDate" DataField="AskCompleteDate" SortField="AskCompleteDate" HeaderText="要求完成日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
                                <f:RenderField ColumnID="ReportFeedback" DataField="ReportFeedback" SortField="ReportFeedback" HeaderText="报告反馈" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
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
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server">
        </f:Window>
    </form>
</body>
</html>
