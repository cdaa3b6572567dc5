<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StatisticsSampleTable.aspx.cs" Inherits="FineUIPro.Web.YLRQ.WeldingReport.StatisticsSampleTable" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>StatisticsSampleTable</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownBox ID="drpProject" runat="server" Label="项目" DataControlID="GridProject" EnableMultiSelect="false" AutoPostBack="true">
                    <PopPanel>
                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                            </Columns>
                        </f:Grid>
                    </PopPanel>
                </f:DropDownBox>
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:DropDownList ID="drpWelded" runat="server" Label="drpWelded"></f:DropDownList>
                <f:DropDownList ID="drpNdtType" runat="server" Label="drpNdtType" OnSelectedIndexChanged="drpNdtType_SelectedIndexChanged" AutoPostBack="true"></f:DropDownList>
                <f:DropDownList ID="drpState" runat="server" Label="drpState"></f:DropDownList>
                <f:CheckBox ID="ckbHotPress" runat="server" Label="ckbHotPress" />
                <f:Label ID="Label1" runat="server" Label="Label1" />
                <f:Button ID="BtnAnalyse" runat="server" Text="BtnAnalyse" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="btnOut" OnClick="btnOut_Click" />
                <f:Grid ID="Grid1" runat="server" Title="StatisticsSampleTable" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
