<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityRating.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.QualityRating" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>QualityRating</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpEquipment" Label="drpEquipment" runat="server" />
                <f:TextBox ID="txtShootMan" Label="txtShootMan" runat="server" />
                <f:DatePicker ID="txtShootDate" Label="txtShootDate" runat="server" />
                <f:RadioButtonList ID="rblIsFilm" Label="rblIsFilm" runat="server" />
                <f:DropDownList ID="drpJointNo" Label="drpJointNo" runat="server" />
                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                <f:Button ID="btnNew" Text="btnNew" OnClick="btnNew_Click" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="QualityRatingId" DataIDField="QualityRatingId" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" OnPreDataBound="Grid1_PreDataBound" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="CH_NDTMethod" DataField="CH_NDTMethod" HeaderText="CH_NDTMethod" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustItemID" DataField="CH_TrustItemID" HeaderText="CH_TrustItemID" Width="100px" />
                        <f:RenderField ColumnID="Cack" DataField="Cack" HeaderText="Cack" Width="100px" />
                        <f:RenderField ColumnID="CircularDefects" DataField="CircularDefects" HeaderText="CircularDefects" Width="100px" />
                        <f:RenderField ColumnID="DeepHoleDefects" DataField="DeepHoleDefects" HeaderText="DeepHoleDefects" Width="100px" />
                        <f:RenderField ColumnID="DefectHeight" DataField="DefectHeight" HeaderText="DefectHeight" Width="100px" />
                        <f:RenderField ColumnID="DefectLength" DataField="DefectLength" HeaderText="DefectLength" Width="100px" />
                        <f:RenderField ColumnID="DefectLocation" DataField="DefectLocation" HeaderText="DefectLocation" Width="100px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="100px" />
                        <f:RenderField ColumnID="DefectRation" DataField="DefectRation" HeaderText="DefectRation" Width="100px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="DefectResult" Width="100px" />
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="DefectSize" Width="100px" />
                        <f:RenderField ColumnID="DefectsHighSide" DataField="DefectsHighSide" HeaderText="DefectsHighSide" Width="100px" />
                        <f:RenderField ColumnID="DepthDefect" DataField="DepthDefect" HeaderText="DepthDefect" Width="100px" />
                        <f:RenderField ColumnID="DetectLength" DataField="DetectLength" HeaderText="DetectLength" Width="100px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="100px" />
                        <f:RenderField ColumnID="IndicatingLength" DataField="IndicatingLength" HeaderText="IndicatingLength" Width="100px" />
                        <f:RenderField ColumnID="IsPass" DataField="IsPass" HeaderText="IsPass" Width="100px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Width="100px" />
                        <f:RenderField ColumnID="NotFusion" DataField="NotFusion" HeaderText="NotFusion" Width="100px" />
                        <f:RenderField ColumnID="NotPenetration" DataField="NotPenetration" HeaderText="NotPenetration" Width="100px" />
                        <f:RenderField ColumnID="PeakAmplitude" DataField="PeakAmplitude" HeaderText="PeakAmplitude" Width="100px" />
                        <f:RenderField ColumnID="PseudoDefects" DataField="PseudoDefects" HeaderText="PseudoDefects" Width="100px" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" HeaderText="QualityRatingId" Width="100px" />
                        <f:RenderField ColumnID="RMaterial" DataField="RMaterial" HeaderText="RMaterial" Width="100px" />
                        <f:RenderField ColumnID="Remake" DataField="Remake" HeaderText="Remake" Width="100px" />
                        <f:RenderField ColumnID="RemakeResult" DataField="RemakeResult" HeaderText="RemakeResult" Width="100px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="100px" />
                        <f:RenderField ColumnID="RepairTag" DataField="RepairTag" HeaderText="RepairTag" Width="100px" />
                        <f:RenderField ColumnID="RootsBiteEdge" DataField="RootsBiteEdge" HeaderText="RootsBiteEdge" Width="100px" />
                        <f:RenderField ColumnID="RootsConcave" DataField="RootsConcave" HeaderText="RootsConcave" Width="100px" />
                        <f:RenderField ColumnID="SignDate" DataField="SignDate" HeaderText="SignDate" Width="100px" />
                        <f:RenderField ColumnID="StripDefects" DataField="StripDefects" HeaderText="StripDefects" Width="100px" />
                        <f:RenderField ColumnID="counts" DataField="counts" HeaderText="counts" Width="100px" />
                        <f:RenderField ColumnID="details" DataField="details" HeaderText="details" Width="100px" />
                        <f:RenderField ColumnID="equipment" DataField="equipment" HeaderText="equipment" Width="100px" />
                        <f:RenderField ColumnID="group" DataField="group" HeaderText="group" Width="100px" />
                        <f:RenderField ColumnID="here" DataField="here" HeaderText="here" Width="100px" />
                        <f:RenderField ColumnID="matches" DataField="matches" HeaderText="matches" Width="100px" />
                        <f:RenderField ColumnID="row" DataField="row" HeaderText="row" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtLevel" Label="txtLevel" runat="server" />
                <f:TextBox ID="txtFilmNum" Label="txtFilmNum" runat="server" />
                <f:TextBox ID="txtRepairTag" Label="txtRepairTag" runat="server" />
                <f:NumberBox ID="txtDetectLength" Label="txtDetectLength" runat="server" />
                <f:TextBox ID="txtPeakAmplitude" Label="txtPeakAmplitude" runat="server" />
                <f:TextBox ID="txtDefectNature" Label="txtDefectNature" runat="server" />
                <f:TextBox ID="txtDefectRation" Label="txtDefectRation" runat="server" />
                <f:TextBox ID="txtDefectLocation" Label="txtDefectLocation" runat="server" />
                <f:NumberBox ID="txtDefectSize" Label="txtDefectSize" runat="server" />
                <f:NumberBox ID="txtDefectLength" Label="txtDefectLength" runat="server" />
                <f:NumberBox ID="txtDepthDefect" Label="txtDepthDefect" runat="server" />
                <f:NumberBox ID="txtDefectHeight" Label="txtDefectHeight" runat="server" />
                <f:NumberBox ID="txtDefectsHighSide" Label="txtDefectsHighSide" runat="server" />
                <f:NumberBox ID="txtIndicatingLength" Label="txtIndicatingLength" runat="server" />
                <f:DropDownList ID="drpDefectResult" Label="drpDefectResult" runat="server" />
                <f:DropDownList ID="drpIsPass" Label="drpIsPass" runat="server" />
                <f:DatePicker ID="txtSignDate" Label="txtSignDate" runat="server" />
                <f:TextBox ID="txtRemark" Label="txtRemark" runat="server" />
                <f:Button ID="btnSubmit" Text="btnSubmit" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Grid ID="Grid2" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="CH_NDTMethod" DataField="CH_NDTMethod" HeaderText="CH_NDTMethod" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustItemID" DataField="CH_TrustItemID" HeaderText="CH_TrustItemID" Width="100px" />
                        <f:RenderField ColumnID="Cack" DataField="Cack" HeaderText="Cack" Width="100px" />
                        <f:RenderField ColumnID="CircularDefects" DataField="CircularDefects" HeaderText="CircularDefects" Width="100px" />
                        <f:RenderField ColumnID="DeepHoleDefects" DataField="DeepHoleDefects" HeaderText="DeepHoleDefects" Width="100px" />
                        <f:RenderField ColumnID="DefectHeight" DataField="DefectHeight" HeaderText="DefectHeight" Width="100px" />
                        <f:RenderField ColumnID="DefectLength" DataField="DefectLength" HeaderText="DefectLength" Width="100px" />
                        <f:RenderField ColumnID="DefectLocation" DataField="DefectLocation" HeaderText="DefectLocation" Width="100px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="100px" />
                        <f:RenderField ColumnID="DefectRation" DataField="DefectRation" HeaderText="DefectRation" Width="100px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="DefectResult" Width="100px" />
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="DefectSize" Width="100px" />
                        <f:RenderField ColumnID="DefectsHighSide" DataField="DefectsHighSide" HeaderText="DefectsHighSide" Width="100px" />
                        <f:RenderField ColumnID="DepthDefect" DataField="DepthDefect" HeaderText="DepthDefect" Width="100px" />
                        <f:RenderField ColumnID="DetectLength" DataField="DetectLength" HeaderText="DetectLength" Width="100px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="100px" />
                        <f:RenderField ColumnID="IndicatingLength" DataField="IndicatingLength" HeaderText="IndicatingLength" Width="100px" />
                        <f:RenderField ColumnID="IsPass" DataField="IsPass" HeaderText="IsPass" Width="100px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Width="100px" />
                        <f:RenderField ColumnID="NotFusion" DataField="NotFusion" HeaderText="NotFusion" Width="100px" />
                        <f:RenderField ColumnID="NotPenetration" DataField="NotPenetration" HeaderText="NotPenetration" Width="100px" />
                        <f:RenderField ColumnID="PeakAmplitude" DataField="PeakAmplitude" HeaderText="PeakAmplitude" Width="100px" />
                        <f:RenderField ColumnID="PseudoDefects" DataField="PseudoDefects" HeaderText="PseudoDefects" Width="100px" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" HeaderText="QualityRatingId" Width="100px" />
                        <f:RenderField ColumnID="RMaterial" DataField="RMaterial" HeaderText="RMaterial" Width="100px" />
                        <f:RenderField ColumnID="Remake" DataField="Remake" HeaderText="Remake" Width="100px" />
                        <f:RenderField ColumnID="RemakeResult" DataField="RemakeResult" HeaderText="RemakeResult" Width="100px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="100px" />
                        <f:RenderField ColumnID="RepairTag" DataField="RepairTag" HeaderText="RepairTag" Width="100px" />
                        <f:RenderField ColumnID="RootsBiteEdge" DataField="RootsBiteEdge" HeaderText="RootsBiteEdge" Width="100px" />
                        <f:RenderField ColumnID="RootsConcave" DataField="RootsConcave" HeaderText="RootsConcave" Width="100px" />
                        <f:RenderField ColumnID="SignDate" DataField="SignDate" HeaderText="SignDate" Width="100px" />
                        <f:RenderField ColumnID="StripDefects" DataField="StripDefects" HeaderText="StripDefects" Width="100px" />
                        <f:RenderField ColumnID="counts" DataField="counts" HeaderText="counts" Width="100px" />
                        <f:RenderField ColumnID="details" DataField="details" HeaderText="details" Width="100px" />
                        <f:RenderField ColumnID="equipment" DataField="equipment" HeaderText="equipment" Width="100px" />
                        <f:RenderField ColumnID="group" DataField="group" HeaderText="group" Width="100px" />
                        <f:RenderField ColumnID="here" DataField="here" HeaderText="here" Width="100px" />
                        <f:RenderField ColumnID="matches" DataField="matches" HeaderText="matches" Width="100px" />
                        <f:RenderField ColumnID="row" DataField="row" HeaderText="row" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:Label ID="txtJOT_JointNo" Label="txtJOT_JointNo" runat="server" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" OnClose="Window1_Close" runat="server" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
