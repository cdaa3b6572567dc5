<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairItemRecord.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.RepairItemRecord" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RepairItemRecord</title>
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
                                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" EnableIcons="true" AutoScroll="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server">
                        </f:Tree>
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpIsoNo" Label="管线号" runat="server" />
                                <f:RadioButtonList ID="rblIsWeld" Label="rblIsWeld" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="保存" runat="server" />
                                <f:Button ID="btnPrintNew" Text="btnPrintNew" OnClick="btnPrintNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="RepairItemRecordId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowCommand="Grid1_RowCommand" OnRowDataBound="Grid1_RowDataBound" runat="server">
                            <Columns>
                                <f:RenderField ColumnID="RepairItemRecordId" DataField="RepairItemRecordId" SortField="RepairItemRecordId" HeaderText="RepairItemRecordId" Width="110px" />
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="ProjectCode" Width="110px" />
                                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="110px" />
                                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="JOT_JointNo" Width="110px" />
                                <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" SortField="NDT_Code" HeaderText="NDT_Code" Width="110px" />
                                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="FilmNum" Width="110px" />
                                <f:RenderField ColumnID="RepairMark" DataField="RepairMark" SortField="RepairMark" HeaderText="RepairMark" Width="110px" />
                                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" SortField="DefectNature" HeaderText="DefectNature" Width="110px" />
                                <f:RenderField ColumnID="CellWelderCode" DataField="CellWelderCode" SortField="CellWelderCode" HeaderText="CellWelderCode" Width="110px" />
                                <f:RenderField ColumnID="FloorWelderCode" DataField="FloorWelderCode" SortField="FloorWelderCode" HeaderText="FloorWelderCode" Width="110px" />
                                <f:RenderField ColumnID="WeldDate" DataField="WeldDate" SortField="WeldDate" HeaderText="WeldDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="ConstructionPerson" DataField="ConstructionPerson" SortField="ConstructionPerson" HeaderText="ConstructionPerson" Width="110px" />
                                <f:RenderField ColumnID="ConfirmDate" DataField="ConfirmDate" SortField="ConfirmDate" HeaderText="ConfirmDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="BatchCode" DataField="BatchCode" SortField="BatchCode" HeaderText="BatchCode" Width="110px" />
                                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="WME_Name" Width="110px" />
                                <f:RenderField ColumnID="STE_Code" DataField="STE_Code" SortField="STE_Code" HeaderText="STE_Code" Width="110px" />
                                <f:RenderField ColumnID="IsWeld" DataField="IsWeld" SortField="IsWeld" HeaderText="IsWeld" Width="110px" />
                                <f:RenderField ColumnID="PrintMan" DataField="PrintMan" SortField="PrintMan" HeaderText="PrintMan" Width="110px" />
                                <f:RenderField ColumnID="PrintDate" DataField="PrintDate" SortField="PrintDate" HeaderText="PrintDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="TrustRemark" DataField="TrustRemark" SortField="TrustRemark" HeaderText="TrustRemark" Width="110px" />
                                <f:RenderField ColumnID="IsPrint" DataField="IsPrint" SortField="IsPrint" HeaderText="IsPrint" Width="110px" />
                                <f:RenderField ColumnID="CbxIsHotProess" DataField="CbxIsHotProess" HeaderText="CbxIsHotProess" Width="100px">
                                    <Editor>
                                        <f:TemplateField ID="CbxIsHotProess" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:TemplateField ColumnID="tfcbIsHotProess" HeaderText="cbIsHotProess" Width="100px">
                                    <ItemTemplate>
                                        <asp:CheckBox ID="cbIsHotProess" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
                                <f:RenderField ColumnID="drpCellWelder" DataField="drpCellWelder" HeaderText="drpCellWelder" Width="100px">
                                    <Editor>
                                        <f:DropDownList ID="drpCellWelder" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="txtWeldDate" DataField="txtWeldDate" HeaderText="txtWeldDate" Width="100px">
                                    <Editor>
                                        <f:DatePicker ID="txtWeldDate" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="txtConstructionPerson" DataField="txtConstructionPerson" HeaderText="txtConstructionPerson" Width="100px">
                                    <Editor>
                                        <f:TextBox ID="txtConstructionPerson" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="txtConfirmDate" DataField="txtConfirmDate" HeaderText="txtConfirmDate" Width="100px">
                                    <Editor>
                                        <f:DatePicker ID="txtConfirmDate" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:RenderField ColumnID="TemplateField1" DataField="TemplateField1" HeaderText="TemplateField1" Width="100px">
                                    <Editor>
                                        <f:TemplateField ID="TemplateField1" runat="server" />
                                    </Editor>
                                </f:RenderField>
                                <f:TemplateField ColumnID="tfcbIsPrint" HeaderText="cbIsPrint" Width="100px">
                                    <ItemTemplate>
                                        <asp:CheckBox ID="cbIsPrint" runat="server" />
                                    </ItemTemplate>
                                </f:TemplateField>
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
        <f:Window ID="Window6" Title="Window6" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Window ID="Window7" Title="Window7" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
    </form>
</body>
</html>
