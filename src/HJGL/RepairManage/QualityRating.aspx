<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityRating.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.QualityRating" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修通知单信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="panel1" runat="server" />
        <f:Panel ID="panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:DropDownList ID="drpEquipment" Label="检测设备" runat="server" />
                <f:TextBox ID="txtShootMan" Label="检测人" runat="server" />
                <f:DatePicker ID="txtShootDate" Label="检测日期" runat="server" />
                <f:RadioButtonList ID="rblIsFilm" Label="返修片" runat="server"><f:RadioItem Text="是" Value="1" Selected="true" /><f:RadioItem Text="否" Value="0" /></f:RadioButtonList>
                <f:DropDownList ID="drpJointNo" Label="焊口" runat="server" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:Button ID="btnSave" Text="提交" runat="server" OnClick="btnSave_Click" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="QualityRatingRepairId" DataIDField="QualityRatingRepairId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="false" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand">
                    <Columns>
                        <f:RenderField ColumnID="QualityRatingRepairId" DataField="QualityRatingRepairId" HeaderText="QualityRatingRepairId" Hidden="true" />
                        <f:RenderField ColumnID="CH_RepairItemId" DataField="CH_RepairItemId" HeaderText="CH_RepairItemId" Hidden="true" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="110px"><Editor><f:TextBox ID="edFilmNum" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="RepairMark" DataField="RepairTag" HeaderText="返修标记" Width="90px"><Editor><f:TextBox ID="edRepairMark" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DetectLength" DataField="DetectLength" HeaderText="DetectLength" Width="110px"><Editor><f:NumberBox ID="edDetectLength" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="PeakAmplitude" DataField="PeakAmplitude" HeaderText="PeakAmplitude" Width="110px"><Editor><f:TextBox ID="edPeakAmplitude" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="110px"><Editor><f:TextBox ID="edDefectNature" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectRation" DataField="DefectRation" HeaderText="DefectRation" Width="110px"><Editor><f:TextBox ID="edDefectRation" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectLocation" DataField="DefectLocation" HeaderText="DefectLocation" Width="110px"><Editor><f:TextBox ID="edDefectLocation" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="DefectSize" Width="110px"><Editor><f:NumberBox ID="edDefectSize" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectLength" DataField="DefectLength" HeaderText="DefectLength" Width="110px"><Editor><f:TextBox ID="edDefectLength" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DepthDefect" DataField="DepthDefect" HeaderText="DepthDefect" Width="110px"><Editor><f:NumberBox ID="edDepthDefect" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectHeight" DataField="DefectHeight" HeaderText="DefectHeight" Width="110px"><Editor><f:NumberBox ID="edDefectHeight" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectsHighSide" DataField="DefectsHighSide" HeaderText="DefectsHighSide" Width="110px"><Editor><f:NumberBox ID="edDefectsHighSide" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="IndicatingLength" DataField="IndicatingLength" HeaderText="IndicatingLength" Width="110px"><Editor><f:NumberBox ID="edIndicatingLength" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="DefectResult" Width="110px"><Editor><f:TextBox ID="edDefectResult" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="IsPass" DataField="IsPass" HeaderText="IsPass" Width="110px"><Editor><f:TextBox ID="edIsPass" runat="server" /></Editor></f:RenderField>
                        <f:CheckBoxField ColumnID="Remake" DataField="Remake" HeaderText="Remake" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="RMaterial" DataField="RMaterial" HeaderText="RMaterial" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="Cack" DataField="Cack" HeaderText="Cack" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="NotFusion" DataField="NotFusion" HeaderText="NotFusion" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="NotPenetration" DataField="NotPenetration" HeaderText="NotPenetration" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="StripDefects" DataField="StripDefects" HeaderText="StripDefects" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="CircularDefects" DataField="CircularDefects" HeaderText="CircularDefects" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="RootsBiteEdge" DataField="RootsBiteEdge" HeaderText="RootsBiteEdge" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="RootsConcave" DataField="RootsConcave" HeaderText="RootsConcave" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="DeepHoleDefects" DataField="DeepHoleDefects" HeaderText="DeepHoleDefects" RenderAsStaticField="false" Width="80px" />
                        <f:CheckBoxField ColumnID="PseudoDefects" DataField="PseudoDefects" HeaderText="PseudoDefects" RenderAsStaticField="false" Width="80px" />
                        <f:RenderField ColumnID="SignDate" DataField="SignDate" HeaderText="SignDate" Width="110px"><Editor><f:DatePicker ID="edSignDate" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px"><Editor><f:TextBox ID="edRemark" runat="server" /></Editor></f:RenderField>
                        <f:LinkButtonField ColumnID="edit" CommandName="edit" Text="重拍记录" HeaderText="重拍记录" Width="80px" />
                        <f:LinkButtonField ColumnID="Delete" CommandName="Delete" Text="删除" HeaderText="删除" Width="80px" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnSubmit" Text="提交" runat="server" OnClick="btnSubmit_Click" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Grid ID="Grid2" ShowBorder="true" ShowHeader="false" DataKeyNames="RepairItemRecordId,TrustItemID" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="false" PageSize="15" AllowSorting="true" runat="server" OnRowCommand="Grid2_RowCommand">
                    <Columns>
                        <f:TemplateField ColumnID="JOT_JointNo" HeaderText="焊口号" Width="120px"><ItemTemplate><asp:Label ID="lbJOT_JointNo" ClientIDMode="AutoID" runat="server" Text='<%# ConvertJOT_JointNo(Eval("RepairItemRecordId")) %>' /></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="110px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="110px" />
                        <f:LinkButtonField ColumnID="print" CommandName="print" Text="打印" HeaderText="打印" Width="80px" />
                        <f:LinkButtonField ColumnID="attchUrl" CommandName="attchUrl" Text="附件" HeaderText="附件" Width="80px" />
                        <f:LinkButtonField ColumnID="Delete" CommandName="Delete" Text="删除" HeaderText="删除" Width="80px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
