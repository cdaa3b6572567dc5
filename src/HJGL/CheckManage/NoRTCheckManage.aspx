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
                <f:DropDownList ID="drpProjectId" Label="drpProjectId" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:TextBox ID="txtBatchCode" Label="txtBatchCode" runat="server" />
                <f:TextBox ID="txtIsoNo" Label="txtIsoNo" runat="server" />
                <f:DropDownList ID="drpNdtType" Label="drpNdtType" runat="server" />
                <f:DropDownList ID="drpState" Label="drpState" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:CheckBox ID="ckbIsExp" Text="ckbIsExp" runat="server" />
                <f:CheckBox ID="ckbIsFilm" Text="ckbIsFilm" runat="server" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                <f:Button ID="btnSee" Text="btnSee" OnClick="btnSee_Click" runat="server" />
                <f:Button ID="btnModify" Text="btnModify" OnClick="btnModify_Click" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="100px" />
                        <f:RenderField ColumnID="BatchId" DataField="BatchId" HeaderText="BatchId" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustDate" DataField="CH_TrustDate" HeaderText="CH_TrustDate" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustItemID" DataField="CH_TrustItemID" HeaderText="CH_TrustItemID" Width="100px" />
                        <f:RenderField ColumnID="CheckAddress" DataField="CheckAddress" HeaderText="CheckAddress" Width="100px" />
                        <f:RenderField ColumnID="Checker" DataField="Checker" HeaderText="Checker" Width="100px" />
                        <f:RenderField ColumnID="ConfirmDate" DataField="ConfirmDate" HeaderText="ConfirmDate" Width="100px" />
                        <f:RenderField ColumnID="EquipmentName" DataField="EquipmentName" HeaderText="EquipmentName" Width="100px" />
                        <f:RenderField ColumnID="FeedbackDate" DataField="FeedbackDate" HeaderText="FeedbackDate" Width="100px" />
                        <f:RenderField ColumnID="FeedbackMan" DataField="FeedbackMan" HeaderText="FeedbackMan" Width="100px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="100px" />
                        <f:RenderField ColumnID="IsVI" DataField="IsVI" HeaderText="IsVI" Width="100px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="JOT_JointNo" Width="100px" />
                        <f:RenderField ColumnID="NDT" DataField="NDT" HeaderText="NDT" Width="100px" />
                        <f:RenderField ColumnID="PointDate" DataField="PointDate" HeaderText="PointDate" Width="100px" />
                        <f:RenderField ColumnID="PointType" DataField="PointType" HeaderText="PointType" Width="100px" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="100px" />
                        <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="ProjectName" Width="100px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="100px" />
                        <f:RenderField ColumnID="ShootMan" DataField="ShootMan" HeaderText="ShootMan" Width="100px" />
                        <f:RenderField ColumnID="Sort1" DataField="Sort1" HeaderText="Sort1" Width="100px" />
                        <f:RenderField ColumnID="Sort2" DataField="Sort2" HeaderText="Sort2" Width="100px" />
                        <f:RenderField ColumnID="Sort3" DataField="Sort3" HeaderText="Sort3" Width="100px" />
                        <f:RenderField ColumnID="Sort4" DataField="Sort4" HeaderText="Sort4" Width="100px" />
                        <f:RenderField ColumnID="Sort5" DataField="Sort5" HeaderText="Sort5" Width="100px" />
                        <f:RenderField ColumnID="States" DataField="States" HeaderText="States" Width="100px" />
                        <f:RenderField ColumnID="UnableCheck" DataField="UnableCheck" HeaderText="UnableCheck" Width="100px" />
                        <f:RenderField ColumnID="UnableCheckReason" DataField="UnableCheckReason" HeaderText="UnableCheckReason" Width="100px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="UnitName" Width="100px" />
                        <f:TemplateField ColumnID="tfcblCheckState" HeaderText="cblCheckState" Width="120px"><ItemTemplate><asp:RadioButtonList ID="cblCheckState" RepeatDirection="Horizontal" runat="server" /></ItemTemplate></f:TemplateField>
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtUnableCheckReason" Label="txtUnableCheckReason" runat="server" />
                <f:CheckBox ID="cbShootingNum" Text="cbShootingNum" runat="server" />
                <f:TextBox ID="txtFeedbackMan" Label="txtFeedbackMan" runat="server" />
                <f:DatePicker ID="txtFeedbackDate" Label="txtFeedbackDate" runat="server" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
