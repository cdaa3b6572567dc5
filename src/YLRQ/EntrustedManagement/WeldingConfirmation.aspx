<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingConfirmation.aspx.cs" Inherits="FineUIPro.Web.YLRQ.EntrustedManagement.WeldingConfirmation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊接确认</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" OnCustomEvent="PageManager1_CustomEvent" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownBox ID="drpProject" runat="server" Label="项目" LabelWidth="60px" Width="300px" DataControlID="GridProject" AutoPostBack="true" OnTextChanged="drpProject_TextChanged">
                                    <PopPanel>
                                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                                            <Columns>
                                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                                            </Columns>
                                        </f:Grid>
                                    </PopPanel>
                                </f:DropDownBox>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="已焊焊缝" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableRowClickEvent="true" OnRowClick="Grid1_RowClick"
                            OnRowCommand="Grid1_RowCommand" AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                            <Columns>
                                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="140px" />
                                <f:RenderField ColumnID="TextureMaterial1Name" DataField="TextureMaterial1Name" HeaderText="材质" Width="100px" />
                                <f:RenderField ColumnID="WeldLength" DataField="WeldLength" HeaderText="焊缝长度" Width="90px" />
                                <f:RenderField ColumnID="Thickness" DataField="Thickness" HeaderText="厚度" Width="80px" />
                                <f:RenderField ColumnID="WelderNo" DataField="WelderNo" HeaderText="焊工" Width="160px" />
                                <f:CheckBoxField ColumnID="QualifiedStatus" DataField="QualifiedStatus" HeaderText="外观检查合格" AutoPostBack="true" CommandName="Qualified" Width="100px" />
                                <f:RenderField ColumnID="QualifiedDate" DataField="QualifiedDate" HeaderText="检查日期" Renderer="Date" Width="100px" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" Selected="true" />
                                    <f:ListItem Text="20" Value="20" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelBottomRegion" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" Title="检测委托" DataKeyNames="MethodId,DetectionStatus" DataIDField="MethodId" AllowCellEditing="true"
                            EnableCheckBoxSelect="true" OnRowDataBound="Grid2_RowDataBound">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                                    <Items>
                                        <f:HiddenField ID="hidNowUser" runat="server" />
                                        <f:Button ID="btnSubmit" Text="提交委托" Icon="SystemSave" runat="server" OnClick="btnSubmit_Click" />
                                        <f:Button ID="btnCancelEntrust" Text="取消委托" Icon="Cancel" runat="server" OnClick="btnCancelEntrust_Click" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="NdtCode" DataField="NdtCode" HeaderText="检测方法" Width="90px" />
                                <f:RenderCheckField ColumnID="EntrustStatus" DataField="EntrustStatus" HeaderText="委托" Width="60px" />
                                <f:RenderField ColumnID="DetectionTimeId" DataField="DetectionTimeId" HeaderText="检测时机" Width="140px">
                                    <Editor>
                                        <f:DropDownList ID="ddlDetectionTime" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="EntrustPeople" DataField="EntrustPeople" HeaderText="委托人" Width="120px">
                                    <Editor>
                                        <f:DropDownList ID="ddlEntrustPeople" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="EntrustData" DataField="EntrustData" HeaderText="委托日期" Renderer="Date" Width="120px">
                                    <Editor>
                                        <f:DatePicker ID="txtEntrustData" runat="server" DateFormatString="yyyy-MM-dd" />
                                    </Editor>
                                </f:RenderField>
                                <f:CheckBoxField ColumnID="State1" HeaderText="已委托" RenderAsStaticField="true" Width="70px" />
                                <f:CheckBoxField ColumnID="State2" HeaderText="检测合格" RenderAsStaticField="true" Width="70px" />
                                <f:CheckBoxField ColumnID="State3" HeaderText="检测不合格" RenderAsStaticField="true" Width="80px" />
                                <f:CheckBoxField ColumnID="State4" HeaderText="无法检测" RenderAsStaticField="true" Width="70px" />
                                <f:RenderField ColumnID="FilmingLocation" DataField="FilmingLocation" HeaderText="拍片位置" Width="100px" />
                                <f:RenderField ColumnID="Remarks" DataField="Remarks" HeaderText="备注" ExpandUnusedSpace="true" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="900px" Height="500px" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
