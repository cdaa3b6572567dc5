<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTButtWelds.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.RTButtWelds" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RTButtWelds</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="RTButtWelds" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PipingClassId" DataIDField="PipingClassId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="tfNumber">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="PipingClassCode" DataField="PipingClassCode" FieldType="String" HeaderText="PipingClassCode" />
                        <f:RenderField ColumnID="WeldedNum" DataField="WeldedNum" FieldType="String" HeaderText="WeldedNum" />
                        <f:RenderField ColumnID="RTNum" DataField="RTNum" FieldType="String" HeaderText="RTNum" />
                        <f:RenderField ColumnID="TotalFilm" DataField="TotalFilm" FieldType="String" HeaderText="TotalFilm" />
                        <f:RenderField ColumnID="PassFilm" DataField="PassFilm" FieldType="String" HeaderText="PassFilm" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpUnitId" runat="server" Label="UnitId" />
                <f:DropDownList ID="drpInstallationId" runat="server" Label="InstallationId" />
                <f:DropDownList ID="drpPipingClassId" runat="server" Label="PipingClassId" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
