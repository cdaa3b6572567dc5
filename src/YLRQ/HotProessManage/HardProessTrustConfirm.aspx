<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardProessTrustConfirm.aspx.cs" Inherits="FineUIPro.Web.YLRQ.HotProessManage.HardProessTrustConfirm" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>HardProessTrustConfirm</title>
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
                <f:TextBox ID="txtSearchNo" runat="server" Label="txtSearchNo" />
                <f:Tree ID="tvControlItem" runat="server" ShowHeader="false" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" EnableSingleClickExpand="false" />
                <f:TextBox ID="txtHotProessTrustCode" runat="server" Label="txtHotProessTrustCode" />
                <f:TextBox ID="txtProjectName" runat="server" Label="txtProjectName" />
                <f:TextBox ID="txtConstructionNo" runat="server" Label="txtConstructionNo" />
                <f:DropDownList ID="drpUnit" runat="server" Label="drpUnit"></f:DropDownList>
                <f:DropDownList ID="drpTrustMan" runat="server" Label="drpTrustMan"></f:DropDownList>
                <f:TextBox ID="drpCH_TrustUnit" runat="server" Label="drpCH_TrustUnit" />
                <f:TextBox ID="drpCH_TrustMan" runat="server" Label="drpCH_TrustMan" />
                <f:RadioButtonList ID="rblIsNeedHardTest" runat="server" Label="rblIsNeedHardTest"><f:RadioItem Text="是" Value="True" /><f:RadioItem Text="否" Value="False" Selected="true" /></f:RadioButtonList>
                <f:RadioButtonList ID="rblPrint" runat="server" Label="rblPrint" OnSelectedIndexChanged="rblPrint_SelectedIndexChanged" AutoPostBack="true"><f:RadioItem Text="是" Value="True" /><f:RadioItem Text="否" Value="False" Selected="true" /></f:RadioButtonList>
                <f:CheckBox ID="cbIsPrint" runat="server" Label="cbIsPrint" />
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:Grid ID="Grid1" runat="server" Title="HardProessTrustConfirm" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
