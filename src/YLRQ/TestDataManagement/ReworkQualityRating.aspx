<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkQualityRating.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.ReworkQualityRating" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>返修质量评定</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="panelCenterRegion" runat="server" />
        <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="drpEquipment" runat="server" Label="检测设备" LabelWidth="80px" Width="240px" />
                        <f:TextBox ID="txtShootMan" runat="server" Label="检测人" LabelWidth="70px" Width="180px" />
                        <f:DatePicker ID="txtShootDate" runat="server" Label="检测日期" LabelWidth="80px" Width="210px" />
                        <f:RadioButtonList ID="rblIsFilm" runat="server" Width="160px">
                            <f:RadioItem Text="有底片" Value="1" Selected="true" />
                            <f:RadioItem Text="无底片" Value="0" />
                        </f:RadioButtonList>
                        <f:DropDownList ID="drpJointNo" runat="server" Label="焊缝" LabelWidth="50px" Width="220px" />
                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                        <f:Button ID="btnNew" Text="新增" Icon="Add" runat="server" OnClick="btnNew_Click" />
                        <f:Button ID="btnSave" Text="提交" Icon="SystemSave" runat="server" OnClick="btnSave_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="返修质量评定" ShowHeader="false" DataKeyNames="QualityRatingId" DataIDField="QualityRatingId"
                    AllowCellEditing="true" ClicksToEdit="1" EnableCheckBoxSelect="true" AllowSorting="true" OnSort="Grid1_Sort"
                    OnPreDataBound="Grid1_PreDataBound" OnRowCommand="Grid1_RowCommand">
                    <Columns>
                                <f:RenderField ColumnID="MethodId" DataField="MethodId" HeaderText="方法" Width="10px" Hidden="true" />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="100px" />
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="110px" />
                                <f:RenderField ColumnID="WedCode" DataField="WedCode" HeaderText="焊工" Width="90px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="70px">
                                    <Editor>
                                        <f:TextBox ID="txtFilmNum" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="MethodLevel" DataField="MethodLevel" HeaderText="合格级别" Width="70px">
                                    <Editor>
                                        <f:TextBox ID="txtLevel" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="返修标记" Width="70px">
                                    <Editor>
                                        <f:TextBox ID="txtRepairMark" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:CheckBoxField ColumnID="Remake" DataField="Remake" HeaderText="重拍" Width="60px" />
                                <f:LinkButtonField ColumnID="RemakeResult" HeaderText="重拍记录" Width="70px" Text="编辑" CommandName="edit" />
                                <f:CheckBoxField ColumnID="RMaterial" DataField="RMaterial" HeaderText="母材" Width="60px" />
                                <f:CheckBoxField ColumnID="Cack" DataField="Cack" HeaderText="裂纹" Width="60px" />
                                <f:CheckBoxField ColumnID="NotFusion" DataField="NotFusion" HeaderText="未熔合" Width="60px" />
                                <f:CheckBoxField ColumnID="NotPenetration" DataField="NotPenetration" HeaderText="未焊透" Width="60px" />
                                <f:CheckBoxField ColumnID="StripDefects" DataField="StripDefects" HeaderText="条状缺陷" Width="60px" />
                                <f:CheckBoxField ColumnID="CircularDefects" DataField="CircularDefects" HeaderText="圆形缺陷" Width="60px" />
                                <f:CheckBoxField ColumnID="DeepHoleDefects" DataField="DeepHoleDefects" HeaderText="深孔缺陷" Width="60px" />
                                <f:CheckBoxField ColumnID="RootsConcave" DataField="RootsConcave" HeaderText="根部内凹" Width="60px" />
                                <f:CheckBoxField ColumnID="RootsBiteEdge" DataField="RootsBiteEdge" HeaderText="根部咬边" Width="60px" />
                                <f:CheckBoxField ColumnID="PseudoDefects" DataField="PseudoDefects" HeaderText="伪缺陷" Width="60px" />
                                <f:RenderField ColumnID="DetectLength" DataField="DetectLength" HeaderText="探伤长度" Width="80px">
                                    <Editor>
                                        <f:NumberBox ID="txtDetectLength" runat="server" NoNegative="true" DecimalPrecision="2" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="PeakAmplitude" DataField="PeakAmplitude" HeaderText="峰值幅度" Width="80px">
                                    <Editor>
                                        <f:TextBox ID="txtPeakAmplitude" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="90px">
                                    <Editor>
                                        <f:TextBox ID="txtDefectNature" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectRation" DataField="DefectRation" HeaderText="缺陷比" Width="70px">
                                    <Editor>
                                        <f:TextBox ID="txtDefectRation" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectLocation" DataField="DefectLocation" HeaderText="缺陷位置" Width="80px">
                                    <Editor>
                                        <f:TextBox ID="txtDefectLocation" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="缺陷尺寸" Width="80px">
                                    <Editor>
                                        <f:NumberBox ID="txtDefectSize" runat="server" NoNegative="true" DecimalPrecision="2" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectLength" DataField="DefectLength" HeaderText="缺陷长度" Width="80px">
                                    <Editor>
                                        <f:NumberBox ID="txtDefectLength" runat="server" NoNegative="true" DecimalPrecision="2" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DepthDefect" DataField="DepthDefect" HeaderText="缺陷深度" Width="80px">
                                    <Editor>
                                        <f:NumberBox ID="txtDepthDefect" runat="server" NoNegative="true" DecimalPrecision="2" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectHeight" DataField="DefectHeight" HeaderText="缺陷高度" Width="80px">
                                    <Editor>
                                        <f:NumberBox ID="txtDefectHeight" runat="server" NoNegative="true" DecimalPrecision="2" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectsHighSide" DataField="DefectsHighSide" HeaderText="缺陷至近侧" Width="80px">
                                    <Editor>
                                        <f:NumberBox ID="txtDefectsHighSide" runat="server" NoNegative="true" DecimalPrecision="2" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="IndicatingLength" DataField="IndicatingLength" HeaderText="指示长度" Width="80px">
                                    <Editor>
                                        <f:NumberBox ID="txtIndicatingLength" runat="server" NoNegative="true" DecimalPrecision="2" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="结论级别" Width="80px">
                                    <Editor>
                                        <f:DropDownList ID="drpDefectResult" runat="server">
                                            <f:ListItem Text="" Value="" />
                                            <f:ListItem Text="I" Value="I" />
                                            <f:ListItem Text="II" Value="II" />
                                            <f:ListItem Text="III" Value="III" />
                                            <f:ListItem Text="IV" Value="IV" />
                                        </f:DropDownList>
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="IsPass" DataField="IsPass" HeaderText="是否合格" Width="80px">
                                    <Editor>
                                        <f:DropDownList ID="drpIsPass" runat="server">
                                            <f:ListItem Text="" Value="" />
                                            <f:ListItem Text="合格" Value="合格" />
                                            <f:ListItem Text="不合格" Value="不合格" />
                                        </f:DropDownList>
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="SignMan" DataField="SignMan" HeaderText="签字人" Width="80px" />
                                <f:RenderField ColumnID="SignDate" DataField="SignDate" HeaderText="签字日期" Renderer="Date" RendererArgument="yyyy-MM-dd" Width="100px">
                                    <Editor>
                                        <f:DatePicker ID="txtSignDate" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="120px">
                                    <Editor>
                                        <f:TextBox ID="txtRemark" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" HeaderText="评定号" Width="10px" Hidden="true" />
                                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Width="50px" Text="删除" CommandName="Delete" />
                    </Columns>
                </f:Grid>
                <f:Panel ID="panel1" runat="server" ShowBorder="false" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnSubmit" Text="提交" Icon="SystemSave" runat="server" OnClick="btnSubmit_Click" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid2" runat="server" Title="返修通知" DataKeyNames="RepairItemRecordId">
                            <Columns>
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="返修标识" />
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="900px" Height="500px" OnClose="Window1_Close"></f:Window>
        <f:Window ID="Window2" Title="重拍记录" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="900px" Height="560px"></f:Window>
        <f:Window ID="WindowAtt" Title="附件" Hidden="true" EnableIFrame="true" runat="server" IsModal="true" Width="700px" Height="500px"></f:Window>
    </form>
</body>
</html>
