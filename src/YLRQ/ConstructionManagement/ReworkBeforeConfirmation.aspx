<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkBeforeConfirmation.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.ReworkBeforeConfirmation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ReworkBeforeConfirmation</title>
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
                <f:Grid ID="Grid1" runat="server" Title="ReworkBeforeConfirmation" DataKeyNames="ProjectWelderId" DataIDField="ProjectWelderId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                        <f:RenderField ColumnID="ProjectWelderId" DataField="ProjectWelderId" SortField="ProjectWelderId" HeaderText="ProjectWelderId" />
                        <f:RenderField ColumnID="WED_ID" DataField="WED_ID" SortField="WED_ID" HeaderText="WED_ID" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="WED_Code" />
                        <f:RenderField ColumnID="WED_Name" DataField="WED_Name" SortField="WED_Name" HeaderText="WED_Name" />
                        <f:RenderField ColumnID="IsSelected" DataField="IsSelected" SortField="IsSelected" HeaderText="IsSelected" />
                        <f:RenderField ColumnID="SelectedMan" DataField="SelectedMan" SortField="SelectedMan" HeaderText="SelectedMan" />
                        <f:RenderField ColumnID="IsApprove" DataField="IsApprove" SortField="IsApprove" HeaderText="IsApprove" />
                        <f:RenderField ColumnID="ApproveMan" DataField="ApproveMan" SortField="ApproveMan" HeaderText="ApproveMan" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
