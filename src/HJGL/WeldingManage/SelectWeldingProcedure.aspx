<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectWeldingProcedure.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.SelectWeldingProcedure" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SelectWeldingProcedure</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="WeldingProcedureId" DataIDField="WeldingProcedureId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="WeldingProcedureId" OnFilterChange="Grid1_FilterChange" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtStandardCode" Label="标准" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Label ID="Label1" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtMaterialClass1" Label="材料类别1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckMaterialClass1" Text="材料类别1" runat="server" />
                                <f:TextBox ID="txtMaterialGroup1" Label="材料组别1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckMaterialGroup1" Text="材料组别1" runat="server" />
                                <f:TextBox ID="txtSTE_Name1" Label="材质1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckSTE_Name1" Text="材质1" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtMaterialClass2" Label="材料类别2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckMaterialClass2" Text="材料类别2" runat="server" />
                                <f:TextBox ID="txtMaterialGroup2" Label="材料组别2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckMaterialGroup2" Text="材料组别2" runat="server" />
                                <f:TextBox ID="txtSTE_Name2" Label="材质2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckSTE_Name2" Text="材质2" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtThickness" Label="厚度" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckThickness" Text="厚度" runat="server" />
                                <f:TextBox ID="txtDia" Label="外径" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckbDia" Text="外径" runat="server" />
                                <f:TextBox ID="txtWeldingPosition" Label="焊接位置" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckWeldingPosition" Text="焊接位置" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar5" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWME_Code" Label="焊接方法" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckWME_Code" Text="焊接方法" runat="server" />
                                <f:TextBox ID="txtIsHotTreatment" Label="是否热处理" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                                <f:CheckBox ID="ckIsHotTreatment" Text="是否热处理" runat="server" />
                                <f:CheckBox ID="ckImpact" Text="冲击" runat="server" />
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="WeldingProcedureId" DataField="WeldingProcedureId" SortField="WeldingProcedureId" HeaderText="WeldingProcedureId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcedureCode" DataField="WeldingProcedureCode" SortField="WeldingProcedureCode" HeaderText="焊接工艺评定编号" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass1" DataField="MaterialClass1" SortField="MaterialClass1" HeaderText="材料类别1" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup1" DataField="MaterialGroup1" SortField="MaterialGroup1" HeaderText="材料组别1" Width="110px" />
                        <f:RenderField ColumnID="STE_Name1" DataField="STE_Name1" SortField="STE_Name1" HeaderText="材质1" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass2" DataField="MaterialClass2" SortField="MaterialClass2" HeaderText="材料类别2" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup2" DataField="MaterialGroup2" SortField="MaterialGroup2" HeaderText="材料组别2" Width="110px" />
                        <f:RenderField ColumnID="STE_Name2" DataField="STE_Name2" SortField="STE_Name2" HeaderText="材质2" Width="110px" />
                        <f:RenderField ColumnID="Specifications" DataField="Specifications" SortField="Specifications" HeaderText="规格" Width="110px" />
                        <f:RenderField ColumnID="WeldMethodName" DataField="WeldMethodName" SortField="WeldMethodName" HeaderText="焊接方法" Width="110px" />
                        <f:RenderField ColumnID="MinImpactDia" DataField="MinImpactDia" SortField="MinImpactDia" HeaderText="冲击最小直径" Width="110px" />
                        <f:RenderField ColumnID="MaxImpactDia" DataField="MaxImpactDia" SortField="MaxImpactDia" HeaderText="冲击最大直径" Width="110px" />
                        <f:RenderField ColumnID="MinImpactThickness" DataField="MinImpactThickness" SortField="MinImpactThickness" HeaderText="冲击最小厚度" Width="110px" />
                        <f:RenderField ColumnID="MaxImpactThickness" DataField="MaxImpactThickness" SortField="MaxImpactThickness" HeaderText="冲击最大厚度" Width="110px" />
                        <f:RenderField ColumnID="NoMinImpactThickness" DataField="NoMinImpactThickness" SortField="NoMinImpactThickness" HeaderText="无冲击最小厚度" Width="110px" />
                        <f:RenderField ColumnID="NoMaxImpactThickness" DataField="NoMaxImpactThickness" SortField="NoMaxImpactThickness" HeaderText="无冲击最大厚度" Width="110px" />
                        <f:RenderField ColumnID="WeldingPosition" DataField="WeldingPosition" SortField="WeldingPosition" HeaderText="焊接位置" Width="110px" />
                        <f:RenderField ColumnID="IsHotTreatmentName" DataField="IsHotTreatmentName" SortField="IsHotTreatmentName" HeaderText="是否热处理" Width="110px" />
                        <f:RenderField ColumnID="StandardCode" DataField="StandardCode" SortField="StandardCode" HeaderText="标准" Width="110px" />
                        <f:TemplateField ColumnID="tflblNumber" HeaderText="lblNumber" Width="100px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                    </Columns>
                    <PageItems>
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
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuSelect" Text="选择" OnClick="btnMenuSelect_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
