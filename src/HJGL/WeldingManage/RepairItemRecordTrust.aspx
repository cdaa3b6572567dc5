<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairItemRecordTrust.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.RepairItemRecordTrust" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RepairItemRecordTrust</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpIsProjectClosed" Label="drpIsProjectClosed" OnSelectedIndexChanged="drpIsProjectClosed_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                                <f:DropDownBox ID="DropDownBox1" Label="DropDownBox1" OnTextChanged="DropDownBox1_TextChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Form ID="SimpleForm2" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
                            <Rows>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:Label ID="Label2" Label="Label2" runat="server" />
                                    </Items>
                                </f:FormRow>
                                <f:FormRow runat="server">
                                    <Items>
                                        <f:CheckBoxList ID="RadioButtonList1" Label="RadioButtonList1" runat="server" />
                                    </Items>
                                </f:FormRow>
                            </Rows>
                        </f:Form>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:RadioButtonList ID="rblIsTrust" Label="rblIsTrust" runat="server" />
                                <f:Label ID="lbDef" Label="lbDef" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                                <f:Button ID="btnSave2" Text="btnSave2" OnClick="btnSave2_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="RepairItemRecordId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" OnRowDataBound="Grid1_RowDataBound" runat="server">
                            <Columns>
                                <f:RenderField ColumnID="RepairItemRecordId" DataField="RepairItemRecordId" SortField="RepairItemRecordId" HeaderText="RepairItemRecordId" Width="110px" />
                                <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Width="110px" />
                                <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" SortField="ISO_ID" HeaderText="ISO_ID" Width="110px" />
                                <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" SortField="JOT_ID" HeaderText="JOT_ID" Width="110px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="FilmNum" Width="110px" />
                                <f:RenderField ColumnID="TrustItemID" DataField="TrustItemID" SortField="TrustItemID" HeaderText="TrustItemID" Width="110px" />
                                <f:RenderField ColumnID="BatchId" DataField="BatchId" SortField="BatchId" HeaderText="BatchId" Width="110px" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" SortField="RepairMark" HeaderText="RepairMark" Width="110px" />
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" SortField="DefectNature" HeaderText="DefectNature" Width="110px" />
                                <f:RenderField ColumnID="IsWeld" DataField="IsWeld" SortField="IsWeld" HeaderText="IsWeld" Width="110px" />
                                <f:RenderField ColumnID="JOT_CellWelder" DataField="JOT_CellWelder" SortField="JOT_CellWelder" HeaderText="JOT_CellWelder" Width="110px" />
                                <f:RenderField ColumnID="JOT_FloorWelder" DataField="JOT_FloorWelder" SortField="JOT_FloorWelder" HeaderText="JOT_FloorWelder" Width="110px" />
                                <f:RenderField ColumnID="WeldDate" DataField="WeldDate" SortField="WeldDate" HeaderText="WeldDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="ConstructionPerson" DataField="ConstructionPerson" SortField="ConstructionPerson" HeaderText="ConstructionPerson" Width="110px" />
                                <f:RenderField ColumnID="ConfirmDate" DataField="ConfirmDate" SortField="ConfirmDate" HeaderText="ConfirmDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="FeedbackDate" DataField="FeedbackDate" SortField="FeedbackDate" HeaderText="FeedbackDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="NDT_ID" DataField="NDT_ID" SortField="NDT_ID" HeaderText="NDT_ID" Width="110px" />
                                <f:RenderField ColumnID="IsPrint" DataField="IsPrint" SortField="IsPrint" HeaderText="IsPrint" Width="110px" />
                                <f:RenderField ColumnID="PrintMan" DataField="PrintMan" SortField="PrintMan" HeaderText="PrintMan" Width="110px" />
                                <f:RenderField ColumnID="PrintDate" DataField="PrintDate" SortField="PrintDate" HeaderText="PrintDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="TrustRemark" DataField="TrustRemark" SortField="TrustRemark" HeaderText="TrustRemark" Width="110px" />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="JOT_JointNo" Width="110px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="WME_Name" Width="110px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" SortField="STE_Code" HeaderText="STE_Code" Width="110px" />
                                <f:RenderField ColumnID="IsWeldStr" DataField="IsWeldStr" SortField="IsWeldStr" HeaderText="IsWeldStr" Width="110px" />
                                <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" SortField="JOT_Dia" HeaderText="JOT_Dia" Width="110px" />
                                <f:RenderField ColumnID="JOT_PrepareTemp" DataField="JOT_PrepareTemp" SortField="JOT_PrepareTemp" HeaderText="JOT_PrepareTemp" Width="110px" />
                                <f:RenderField ColumnID="CellWelderCode" DataField="CellWelderCode" SortField="CellWelderCode" HeaderText="CellWelderCode" Width="110px" />
                                <f:RenderField ColumnID="FloorWelderCode" DataField="FloorWelderCode" SortField="FloorWelderCode" HeaderText="FloorWelderCode" Width="110px" />
                                <f:RenderField ColumnID="BatchCode" DataField="BatchCode" SortField="BatchCode" HeaderText="BatchCode" Width="110px" />
                                <f:RenderField ColumnID="ExtendedNum" DataField="ExtendedNum" SortField="ExtendedNum" HeaderText="ExtendedNum" Width="110px" />
                                <f:RenderField ColumnID="CheckPlace" DataField="CheckPlace" SortField="CheckPlace" HeaderText="CheckPlace" Width="110px" />
                                <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="110px" />
                                <f:RenderField ColumnID="CheckPerson" DataField="CheckPerson" SortField="CheckPerson" HeaderText="CheckPerson" Width="110px" />
                                <f:RenderField ColumnID="RepairTrustDate" DataField="RepairTrustDate" SortField="RepairTrustDate" HeaderText="RepairTrustDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="CH_RepairNo" DataField="CH_RepairNo" SortField="CH_RepairNo" HeaderText="CH_RepairNo" Width="110px" />
                                <f:RenderField ColumnID="Sort1" DataField="Sort1" SortField="Sort1" HeaderText="Sort1" Width="110px" />
                                <f:RenderField ColumnID="Sort2" DataField="Sort2" SortField="Sort2" HeaderText="Sort2" Width="110px" />
                                <f:RenderField ColumnID="Sort3" DataField="Sort3" SortField="Sort3" HeaderText="Sort3" Width="110px" />
                                <f:RenderField ColumnID="Sort4" DataField="Sort4" SortField="Sort4" HeaderText="Sort4" Width="110px" />
                                <f:RenderField ColumnID="Sort5" DataField="Sort5" SortField="Sort5" HeaderText="Sort5" Width="110px" />
                                <f:TemplateField ColumnID="tflbExtendedNum" HeaderText="lbExtendedNum" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="lbExtendedNum" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:TemplateField ColumnID="tfLabel1" HeaderText="Label1" Width="100px">
                                    <ItemTemplate>
                                        <asp:Label ID="Label1" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="txtCheckPlace" DataField="txtCheckPlace" HeaderText="txtCheckPlace" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtCheckPlace" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="txtTrustRemark" DataField="txtTrustRemark" HeaderText="txtTrustRemark" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtTrustRemark" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="txtCheckPerson" DataField="txtCheckPerson" HeaderText="txtCheckPerson" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtCheckPerson" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:CheckBoxField ColumnID="IsRepairTrust" HeaderText="委托" RenderAsStaticField="false" Width="60px" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="15" Value="15" />
                                    <f:ListItem Text="20" Value="20" />
                                    <f:ListItem Text="50" Value="50" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuExtend" Text="btnMenuExtend" OnClick="btnMenuExtend_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
