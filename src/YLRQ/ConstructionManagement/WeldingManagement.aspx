<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingManagement.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldingManagement" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingManagement</title>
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
                <f:Button ID="btnAdd" runat="server" Text="btnAdd" OnClick="btnAdd_Click" />
                <f:Button ID="btnEdit" runat="server" Text="btnEdit" OnClick="btnEdit_Click" />
                <f:Button ID="btnDelete" runat="server" Text="btnDelete" OnClick="btnDelete_Click" />
                <f:Button ID="btnBatchAdd" runat="server" Text="btnBatchAdd" OnClick="btnBatchAdd_Click" />
                <f:Button ID="btnExport" runat="server" Text="btnExport" OnClick="btnExport_Click" />
                <f:Grid ID="Grid1" runat="server" Title="WeldingManagement" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" OnRowDataBound="Grid1_RowDataBound" AllowPaging="true" PageSize="15" AllowSorting="true" EnableRowDoubleClickEvent="true" >
                    <Columns>
                        <f:RenderField ColumnID="WeldingId" DataField="WeldingId" SortField="WeldingId" HeaderText="WeldingId" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="STE_Code1" DataField="STE_Code1" SortField="STE_Code1" HeaderText="STE_Code1" />
                        <f:RenderField ColumnID="TextureMaterial1" DataField="TextureMaterial1" SortField="TextureMaterial1" HeaderText="TextureMaterial1" />
                        <f:RenderField ColumnID="STE_Code2" DataField="STE_Code2" SortField="STE_Code2" HeaderText="STE_Code2" />
                        <f:RenderField ColumnID="TextureMaterial2" DataField="TextureMaterial2" SortField="TextureMaterial2" HeaderText="TextureMaterial2" />
                        <f:RenderField ColumnID="WeldLength" DataField="WeldLength" SortField="WeldLength" HeaderText="WeldLength" />
                        <f:RenderField ColumnID="JST_Name" DataField="JST_Name" SortField="JST_Name" HeaderText="JST_Name" />
                        <f:RenderField ColumnID="GrooveType" DataField="GrooveType" SortField="GrooveType" HeaderText="GrooveType" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" SortField="Thickness" HeaderText="Thickness" />
                        <f:RenderField ColumnID="HeatTreatmentType" DataField="HeatTreatmentType" SortField="HeatTreatmentType" HeaderText="HeatTreatmentType" />
                        <f:RenderField ColumnID="CreateId" DataField="CreateId" SortField="CreateId" HeaderText="CreateId" />
                        <f:RenderField ColumnID="CreateTime" DataField="CreateTime" SortField="CreateTime" HeaderText="CreateTime" />
                        <f:RenderField ColumnID="SortField" DataField="SortField" SortField="SortField" HeaderText="SortField" />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="UserName" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="WeldingManagement" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
