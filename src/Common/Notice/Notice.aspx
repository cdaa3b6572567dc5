<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Notice.aspx.cs" Inherits="FineUIPro.Web.common.Notice.Notice" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>通知</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="通知" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="NoticeId" DataIDField="NoticeId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    OnRowCommand="Grid1_RowCommand" OnFilterChange="Grid1_FilterChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:RadioButtonList ID="rblType" Width="220px" AutoPostBack="true" OnSelectedIndexChanged="rblType_SelectedIndexChanged" runat="server">
                                    <f:RadioItem Text="本系统编制" Value="0" Selected="true" />
                                    <f:RadioItem Text="收到的通知" Value="1" />
                                </f:RadioButtonList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                                <f:Button ID="btnFinalFile" Text="定稿文件" Icon="Pencil" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtNoticeCode" Label="通知编号" LabelWidth="70px" Width="220px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:DatePicker ID="txtSartTime" Label="编制日期" LabelWidth="70px" Width="200px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:DatePicker ID="txtEndTime" Label="至" LabelWidth="30px" Width="160px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="NoticeCode" DataField="NoticeCode" HeaderText="通知编号" Width="120px" />
                        <f:RenderField ColumnID="NoticeTitle" DataField="NoticeTitle" HeaderText="通知标题" Width="220px" />
                        <f:RenderField ColumnID="ClearUpManName" DataField="ClearUpManName" HeaderText="整理人" Width="90px" />
                        <f:RenderField ColumnID="CompileDate" DataField="CompileDate" HeaderText="编制日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="100px" />
                        <f:RenderField ColumnID="StateName" DataField="StateName" HeaderText="状态" Width="80px" />
                        <f:TemplateField ColumnID="IsRelease" HeaderText="发布" Width="70px">
                            <ItemTemplate>
                                <asp:Label ID="Label1" runat="server" Text='<%# Eval("IsReleaseName") %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="AccessProjectText" DataField="AccessProjectText" HeaderText="发布到项目" ExpandUnusedSpace="true" />
                        <f:LinkButtonField ColumnID="click" HeaderText="办理" Width="60px" Text="办理" CommandName="click" />
                        <f:LinkButtonField ColumnID="upIsRelease" HeaderText="发布" Width="90px" Text="发布/取消" CommandName="upIsRelease" />
                        <f:LinkButtonField ColumnID="particular" HeaderText="详细" Width="60px" Text="详细" CommandName="particular" />
                        <f:LinkButtonField ColumnID="del" HeaderText="删除" Width="60px" Text="删除" CommandName="del" ConfirmText="确定删除当前通知？" />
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
        <f:Window ID="Window1" Title="通知" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="900px" Height="600px">
        </f:Window>
        <f:Window ID="Window2" Title="定稿文件" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="800px" Height="500px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" EnablePostBack="true" ConfirmText="删除选中的通知？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
