<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTQualityRating.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.RTQualityRating" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>RT返修评定</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchId,ISO_ID,NDT_ID,NEWID" DataIDField="NEWID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" runat="server" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Columns>
                        <f:RenderField ColumnID="BatchId" DataField="BatchId" HeaderText="BatchId" Hidden="true" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Hidden="true" />
                        <f:RenderField ColumnID="NDT_ID" DataField="NDT_ID" HeaderText="NDT_ID" Hidden="true" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="110px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="UnitName" Width="110px" />
                        <f:RenderField ColumnID="NDT" DataField="NDT" HeaderText="NDT" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:CheckBox ID="ckbShowAll" Text="显示全部" runat="server" OnCheckedChanged="ckbShowAll_OnCheckedChanged" AutoPostBack="true" />
                <f:DropDownList ID="ddlPageSize" Label="每页记录数" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                <f:DropDownList ID="drpProjectId" Label="项目" runat="server" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpState" Label="检测结果" runat="server" OnSelectedIndexChanged="drpState_OnSelectedIndexChanged" AutoPostBack="true" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" />
                <f:TextBox ID="txtBatchCode" Label="批号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" />
                <f:Button ID="btnEdit" Text="评定" OnClick="btnEdit_Click" runat="server" />
                <f:Button ID="btnSee" Text="查看" OnClick="btnSee_Click" runat="server" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
