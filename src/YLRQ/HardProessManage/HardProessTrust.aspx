<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessTrust.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HardProessManage.HardProessTrust" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>HardProessTrust</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:TextBox ID="txtSearchNo" runat="server" Label="txtSearchNo" />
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
                <f:RadioButtonList ID="rblPrint" runat="server" Label="rblPrint" OnSelectedIndexChanged="rblPrint_SelectedIndexChanged" AutoPostBack="true"><f:RadioItem Text="是" Value="True" /><f:RadioItem Text="否" Value="False" Selected="true" /></f:RadioButtonList>
                <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" EnableSingleClickExpand="false" />
                <f:HiddenField ID="hdTrustID" runat="server" Label="hdTrustID" />
                <f:Button ID="btnNew" runat="server" Text="btnNew" OnClick="btnNew_Click" />
                <f:Button ID="btnEdit" runat="server" Text="btnEdit" OnClick="btnEdit_Click" />
                <f:Button ID="btnDelete" runat="server" Text="btnDelete" OnClick="btnDelete_Click" />
                <f:Button ID="btnPrint" runat="server" Text="btnPrint" />
                <f:Label ID="txtProjectName" runat="server" Label="txtProjectName" />
                <f:CheckBox ID="cbIsPrint" runat="server" Label="cbIsPrint" OnCheckedChanged="cbIsPrint_CheckedChanged" AutoPostBack="true" />
                <f:Label ID="txtHardProessTrustCode" runat="server" Label="txtHardProessTrustCode" />
                <f:Label ID="drpCH_TrustUnit" runat="server" Label="drpCH_TrustUnit" />
                <f:Label ID="txtConstructionNo" runat="server" Label="txtConstructionNo" />
                <f:Label ID="drpCH_TrustMan" runat="server" Label="drpCH_TrustMan" />
                <f:Grid ID="Grid1" runat="server" Title="HardProessTrust" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="HardProessTrust" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
