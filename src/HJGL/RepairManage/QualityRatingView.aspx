<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityRatingView.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.QualityRatingView" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修评定查看</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="QualityRatingRepairId" DataIDField="QualityRatingRepairId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" runat="server" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="RepairMark" Width="110px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="110px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="110px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="DefectResult" Width="110px" />
                        <f:RenderField ColumnID="IsPass" DataField="IsPass" HeaderText="IsPass" Width="110px" />
                        <f:RenderField ColumnID="SignMan" DataField="SignMan" HeaderText="SignMan" Width="110px" />
                        <f:RenderField ColumnID="SignDate" DataField="SignDate" HeaderText="SignDate" FieldType="Date" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
