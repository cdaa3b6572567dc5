<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkCommissionPrint.aspx.cs" Inherits="FineUIPro.Web.YLRQ.EntrustedManagement.ReworkCommissionPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ReworkCommissionPrint</title>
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
                <f:TextBox ID="txtEntrustCode" runat="server" Label="txtEntrustCode" OnTextChanged="txtEntrustCode_TextChanged" AutoPostBack="true" />
                <f:Button ID="btnExport" runat="server" Text="btnExport" OnClick="btnExport_Click" />
                <f:Grid ID="Grid1" runat="server" Title="ReworkCommissionPrint" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowClick="Grid1_RowClick" AllowPaging="true" PageSize="15" AllowSorting="true" EnableRowClickEvent="true" >
                    <Columns>
                        <f:RenderField ColumnID="Id" DataField="Id" SortField="Id" HeaderText="Id" />
                        <f:RenderField ColumnID="EntrustCode" DataField="EntrustCode" SortField="EntrustCode" HeaderText="EntrustCode" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" />
                        <f:RenderField ColumnID="EntrustData" DataField="EntrustData" SortField="EntrustData" HeaderText="EntrustData" />
                        <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" SortField="Ndt_NdtCode" HeaderText="Ndt_NdtCode" />
                        <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" SortField="Ndt_NdtrRate" HeaderText="Ndt_NdtrRate" />
                        <f:RenderField ColumnID="Ndt_Level" DataField="Ndt_Level" SortField="Ndt_Level" HeaderText="Ndt_Level" />
                        <f:RenderField ColumnID="WME_Code" DataField="WME_Code" SortField="WME_Code" HeaderText="WME_Code" />
                        <f:RenderField ColumnID="JST_Name" DataField="JST_Name" SortField="JST_Name" HeaderText="JST_Name" />
                        <f:RenderField ColumnID="ndt_TestStandardCode" DataField="ndt_TestStandardCode" SortField="ndt_TestStandardCode" HeaderText="ndt_TestStandardCode" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                <f:Grid ID="Grid2" runat="server" Title="ReworkCommissionPrint" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" >
                    <Columns>
                        <f:RenderField ColumnID="Id" DataField="Id" SortField="Id" HeaderText="Id" />
                        <f:RenderField ColumnID="EntrustCode" DataField="EntrustCode" SortField="EntrustCode" HeaderText="EntrustCode" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" />
                        <f:RenderField ColumnID="EntrustData" DataField="EntrustData" SortField="EntrustData" HeaderText="EntrustData" />
                        <f:RenderField ColumnID="Ndt_NdtCode" DataField="Ndt_NdtCode" SortField="Ndt_NdtCode" HeaderText="Ndt_NdtCode" />
                        <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" SortField="Ndt_NdtrRate" HeaderText="Ndt_NdtrRate" />
                        <f:RenderField ColumnID="Ndt_Level" DataField="Ndt_Level" SortField="Ndt_Level" HeaderText="Ndt_Level" />
                        <f:RenderField ColumnID="WME_Code" DataField="WME_Code" SortField="WME_Code" HeaderText="WME_Code" />
                        <f:RenderField ColumnID="JST_Name" DataField="JST_Name" SortField="JST_Name" HeaderText="JST_Name" />
                        <f:RenderField ColumnID="ndt_TestStandardCode" DataField="ndt_TestStandardCode" SortField="ndt_TestStandardCode" HeaderText="ndt_TestStandardCode" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
