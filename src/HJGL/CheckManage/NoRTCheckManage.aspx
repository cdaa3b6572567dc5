<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoRTCheckManage.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.NoRTCheckManage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>NoRTCheckManage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:TextBox ID="txtBatchCode" Label="批号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                <f:TextBox ID="txtIsoNo" Label="管线号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                <f:DropDownList ID="drpNdtType" Label="检测方法" OnSelectedIndexChanged="drpNdtType_OnSelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:DropDownList ID="drpState" Label="检测结果" OnSelectedIndexChanged="drpState_OnSelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:CheckBox ID="ckbIsExp" Text="扩透" OnCheckedChanged="ckbIsExp_OnCheckedChanged" AutoPostBack="true" runat="server" />
                <f:CheckBox ID="ckbIsFilm" Text="返修片" OnCheckedChanged="ckbIsFilm_OnCheckedChanged" AutoPostBack="true" runat="server" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:Button ID="btnSee" Text="查看" OnClick="btnSee_Click" runat="server" />
                <f:Button ID="btnModify" Text="修改" OnClick="btnModify_Click" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" AllowCellEditing="true" ClicksToEdit="1" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="施工号" Width="100px" />
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="批号" Width="120px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="120px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                        <f:RenderField ColumnID="NDT" DataField="NDT" HeaderText="检测方法" Width="80px" />
                        <f:RenderField ColumnID="PointType" DataField="PointType" HeaderText="扩透" Width="50px" />
                        <f:RenderField ColumnID="CH_TrustDate" DataField="CH_TrustDate" HeaderText="委托日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:TemplateField ColumnID="tfCheckState" HeaderText="检测结果" Width="200px">
                            <ItemTemplate>
                                <asp:RadioButtonList ID="cblCheckState" RepeatDirection="Horizontal" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderCheckField ColumnID="UnableCheck" DataField="UnableCheck" HeaderText="无法检测" Width="80px" />
                        <f:RenderField ColumnID="UnableCheckReason" DataField="UnableCheckReason" HeaderText="无法检测原因" Width="140px">
                            <Editor>
                                <f:TextBox ID="txtUnableCheckReason" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:TemplateField ColumnID="tfShootingNum" HeaderText="拍片" Width="60px">
                            <ItemTemplate>
                                <asp:CheckBox ID="cbShootingNum" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="FilmNums" DataField="FilmNums" HeaderText="返修片号" Width="100px" />
                        <f:RenderField ColumnID="FeedbackMan" DataField="FeedbackMan" HeaderText="反馈人" Width="100px">
                            <Editor>
                                <f:TextBox ID="txtFeedbackMan" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="FeedbackDate" DataField="FeedbackDate" HeaderText="反馈日期" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor>
                                <f:DatePicker ID="txtFeedbackDate" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ShootMan" DataField="ShootMan" HeaderText="拍片人" Width="90px" />
                        <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="设备" Width="90px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
