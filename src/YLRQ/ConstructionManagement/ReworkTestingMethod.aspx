<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkTestingMethod.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.ReworkTestingMethod" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ReworkTestingMethod</title>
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
                <f:RadioButtonList ID="rblIsEnter" runat="server" Label="rblIsEnter" OnSelectedIndexChanged="rblIsEnter_SelectedIndexChanged" AutoPostBack="true"><f:RadioItem Text="是" Value="True" /><f:RadioItem Text="否" Value="False" Selected="true" /></f:RadioButtonList>
                <f:Grid ID="Grid1" runat="server" Title="ReworkTestingMethod" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDataBound="Grid1_RowDataBound" OnRowClick="Grid1_RowClick" AllowPaging="true" PageSize="15" AllowSorting="true" EnableRowClickEvent="true" >
                    <Columns>
                        <f:RenderField ColumnID="RepairItemRecordId" DataField="RepairItemRecordId" SortField="RepairItemRecordId" HeaderText="RepairItemRecordId" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" SortField="QualityRatingId" HeaderText="QualityRatingId" />
                        <f:RenderField ColumnID="WeldingId" DataField="WeldingId" SortField="WeldingId" HeaderText="WeldingId" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="FilmNum" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" SortField="RepairMark" HeaderText="RepairMark" />
                        <f:RenderField ColumnID="WME_ID" DataField="WME_ID" SortField="WME_ID" HeaderText="WME_ID" />
                        <f:RenderField ColumnID="Confirmation" DataField="Confirmation" SortField="Confirmation" HeaderText="Confirmation" />
                        <f:RenderField ColumnID="NdtCode" DataField="NdtCode" SortField="NdtCode" HeaderText="NdtCode" />
                    </Columns>
                </f:Grid>
                <f:DropDownBox ID="ddlNDTCodes" runat="server" Label="ddlNDTCodes" OnTextChanged="ddlNDTCodes_TextChanged" AutoPostBack="true" />
                <f:Grid ID="Grid2" runat="server" Title="ReworkTestingMethod" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" EnableMultiSelect="true" >
                    <Columns>
                        <f:RenderField ColumnID="RepairItemRecordId" DataField="RepairItemRecordId" SortField="RepairItemRecordId" HeaderText="RepairItemRecordId" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" SortField="QualityRatingId" HeaderText="QualityRatingId" />
                        <f:RenderField ColumnID="WeldingId" DataField="WeldingId" SortField="WeldingId" HeaderText="WeldingId" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="FilmNum" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" SortField="RepairMark" HeaderText="RepairMark" />
                        <f:RenderField ColumnID="WME_ID" DataField="WME_ID" SortField="WME_ID" HeaderText="WME_ID" />
                        <f:RenderField ColumnID="Confirmation" DataField="Confirmation" SortField="Confirmation" HeaderText="Confirmation" />
                        <f:RenderField ColumnID="NdtCode" DataField="NdtCode" SortField="NdtCode" HeaderText="NdtCode" />
                    </Columns>
                </f:Grid>
                <f:Grid ID="Grid3" runat="server" Title="ReworkTestingMethod" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" EnableMultiSelect="true" >
                    <Columns>
                        <f:RenderField ColumnID="RepairItemRecordId" DataField="RepairItemRecordId" SortField="RepairItemRecordId" HeaderText="RepairItemRecordId" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" SortField="QualityRatingId" HeaderText="QualityRatingId" />
                        <f:RenderField ColumnID="WeldingId" DataField="WeldingId" SortField="WeldingId" HeaderText="WeldingId" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="FilmNum" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" SortField="RepairMark" HeaderText="RepairMark" />
                        <f:RenderField ColumnID="WME_ID" DataField="WME_ID" SortField="WME_ID" HeaderText="WME_ID" />
                        <f:RenderField ColumnID="Confirmation" DataField="Confirmation" SortField="Confirmation" HeaderText="Confirmation" />
                        <f:RenderField ColumnID="NdtCode" DataField="NdtCode" SortField="NdtCode" HeaderText="NdtCode" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        
    </form>
</body>
</html>
