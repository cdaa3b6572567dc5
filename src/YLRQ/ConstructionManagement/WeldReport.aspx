<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReport.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldReport</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownBox ID="drpProject" runat="server" Label="项目" DataControlID="GridProject" EnableMultiSelect="false" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                    <PopPanel>
                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                            </Columns>
                        </f:Grid>
                    </PopPanel>
                </f:DropDownBox>
                <f:DatePicker ID="txtReportDate" runat="server" Label="txtReportDate" DateFormatString="yyyy-MM-dd" />
                <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" EnableSingleClickExpand="false" />
                <f:HiddenField ID="hdDReportID" runat="server" Label="hdDReportID" />
                <f:Button ID="btnNew" runat="server" Text="btnNew" OnClick="btnNew_Click" />
                <f:Button ID="btnEdit" runat="server" Text="btnEdit" OnClick="btnEdit_Click" />
                <f:Button ID="btnDelete" runat="server" Text="btnDelete" OnClick="btnDelete_Click" />
                <f:Label ID="lblWeldDailyReportNo" runat="server" Label="lblWeldDailyReportNo" />
                <f:Label ID="lblUnit" runat="server" Label="lblUnit" />
                <f:Label ID="lblTabler" runat="server" Label="lblTabler" />
                <f:Label ID="lblTableDate" runat="server" Label="lblTableDate" />
                <f:Label ID="lblbReportDate" runat="server" Label="lblbReportDate" />
                <f:Label ID="lblRemark" runat="server" Label="lblRemark" />
                <f:Grid ID="Grid1" runat="server" Title="WeldReport" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                        <f:RenderField ColumnID="WeldingId" DataField="WeldingId" SortField="WeldingId" HeaderText="WeldingId" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="BackingWelderId" DataField="BackingWelderId" SortField="BackingWelderId" HeaderText="BackingWelderId" />
                        <f:RenderField ColumnID="pkidStr" DataField="pkidStr" SortField="pkidStr" HeaderText="pkidStr" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="WeldReport" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
