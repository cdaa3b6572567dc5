<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingConfirmation.aspx.cs" Inherits="FineUIPro.Web.YLRQ.EntrustedManagement.WeldingConfirmation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingConfirmation</title>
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
                <f:Grid ID="Grid1" runat="server" Title="WeldingConfirmation" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" OnRowClick="Grid1_RowClick" AllowPaging="true" PageSize="15" AllowSorting="true" EnableRowClickEvent="true" >
                    <Columns>
                        <f:RenderField ColumnID="WeldingId" DataField="WeldingId" SortField="WeldingId" HeaderText="WeldingId" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="TextureMaterial1" DataField="TextureMaterial1" SortField="TextureMaterial1" HeaderText="TextureMaterial1" />
                        <f:RenderField ColumnID="TextureMaterial1Name" DataField="TextureMaterial1Name" SortField="TextureMaterial1Name" HeaderText="TextureMaterial1Name" />
                        <f:RenderField ColumnID="WeldLength" DataField="WeldLength" SortField="WeldLength" HeaderText="WeldLength" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" SortField="Thickness" HeaderText="Thickness" />
                        <f:RenderField ColumnID="pkidStr" DataField="pkidStr" SortField="pkidStr" HeaderText="pkidStr" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
                <f:Grid ID="Grid2" runat="server" Title="WeldingConfirmation" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnRowDataBound="Grid2_RowDataBound" >
                    <Columns>
                        <f:RenderField ColumnID="WeldingId" DataField="WeldingId" SortField="WeldingId" HeaderText="WeldingId" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="TextureMaterial1" DataField="TextureMaterial1" SortField="TextureMaterial1" HeaderText="TextureMaterial1" />
                        <f:RenderField ColumnID="TextureMaterial1Name" DataField="TextureMaterial1Name" SortField="TextureMaterial1Name" HeaderText="TextureMaterial1Name" />
                        <f:RenderField ColumnID="WeldLength" DataField="WeldLength" SortField="WeldLength" HeaderText="WeldLength" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" SortField="Thickness" HeaderText="Thickness" />
                        <f:RenderField ColumnID="pkidStr" DataField="pkidStr" SortField="pkidStr" HeaderText="pkidStr" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnSubmit" runat="server" Text="btnSubmit" OnClick="btnSubmit_Click" />
                <f:Button ID="btnCancelEntrust" runat="server" Text="btnCancelEntrust" OnClick="btnCancelEntrust_Click" />
                <f:HiddenField ID="hidNowUser" runat="server" Label="hidNowUser" />
                <f:DropDownList ID="ddlDetectionTime" runat="server" Label="ddlDetectionTime"></f:DropDownList>
                <f:DropDownList ID="ddlEntrustPeople" runat="server" Label="ddlEntrustPeople"></f:DropDownList>
                <f:DatePicker ID="txtEntrustData" runat="server" Label="txtEntrustData" DateFormatString="yyyy-MM-dd" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="WeldingConfirmation" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
