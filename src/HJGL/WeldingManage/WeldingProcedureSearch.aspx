<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingProcedureSearch.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldingProcedureSearch" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingProcedureSearch</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtSteelName1" Label="材质1" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtSteelName2" Label="材质2" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtSpecifications" Label="规格" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtWeldingModel" Label="焊材型号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:Toolbar>
                <f:Toolbar ID="Toolbar3" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtWeldingGrade" Label="焊材牌号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtWeldingSpecifications" Label="焊材规格" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtWeldingPosition" Label="焊接位置" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtWeldMethodName" Label="焊接方法" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtJointType" Label="接头形式" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:Toolbar>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:NumberBox ID="txtMinImpactDia" Label="冲击最小直径" runat="server" />
                        <f:Label ID="lblTo" Label="至" runat="server" />
                        <f:NumberBox ID="txtMaxImpactDia" Label="冲击最大直径" runat="server" />
                        <f:NumberBox ID="txtMinImpactThickness" Label="冲击最小厚度" runat="server" />
                        <f:Label ID="Label1" Label="至" runat="server" />
                        <f:NumberBox ID="txtMaxImpactThickness" Label="冲击最大厚度" runat="server" />
                        <f:NumberBox ID="txtNoMinImpactThickness" Label="无冲击最小厚度" runat="server" />
                        <f:Label ID="Label2" Label="至" runat="server" />
                        <f:NumberBox ID="txtNoMaxImpactThickness" Label="无冲击最大厚度" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="WeldingProcedureId" DataIDField="WeldingProcedureId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="WeldingProcedureId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="WeldingProcedureId" DataField="WeldingProcedureId" SortField="WeldingProcedureId" HeaderText="WeldingProcedureId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="WeldingProcedureCode" DataField="WeldingProcedureCode" SortField="WeldingProcedureCode" HeaderText="焊接工艺评定编号" Width="110px" />
                        <f:RenderField ColumnID="CompileDate" DataField="CompileDate" SortField="CompileDate" HeaderText="编制日期" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="STE_ID1" DataField="STE_ID1" SortField="STE_ID1" HeaderText="STE_ID1" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="STE_ID2" DataField="STE_ID2" SortField="STE_ID2" HeaderText="STE_ID2" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="Specifications" DataField="Specifications" SortField="Specifications" HeaderText="规格" Width="110px" />
                        <f:RenderField ColumnID="WeldingModel" DataField="WeldingModel" SortField="WeldingModel" HeaderText="焊材型号" Width="110px" />
                        <f:RenderField ColumnID="WeldingGrade" DataField="WeldingGrade" SortField="WeldingGrade" HeaderText="焊材牌号" Width="110px" />
                        <f:RenderField ColumnID="WeldingSpecifications" DataField="WeldingSpecifications" SortField="WeldingSpecifications" HeaderText="焊材规格" Width="110px" />
                        <f:RenderField ColumnID="WeldingPosition" DataField="WeldingPosition" SortField="WeldingPosition" HeaderText="焊接位置" Width="110px" />
                        <f:RenderField ColumnID="WeldingMethodId" DataField="WeldingMethodId" SortField="WeldingMethodId" HeaderText="WeldingMethodId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="MinImpactDia" DataField="MinImpactDia" SortField="MinImpactDia" HeaderText="冲击最小直径" Width="110px" />
                        <f:RenderField ColumnID="MaxImpactDia" DataField="MaxImpactDia" SortField="MaxImpactDia" HeaderText="冲击最大直径" Width="110px" />
                        <f:RenderField ColumnID="MinImpactThickness" DataField="MinImpactThickness" SortField="MinImpactThickness" HeaderText="冲击最小厚度" Width="110px" />
                        <f:RenderField ColumnID="MaxImpactThickness" DataField="MaxImpactThickness" SortField="MaxImpactThickness" HeaderText="冲击最大厚度" Width="110px" />
                        <f:RenderField ColumnID="NoMinImpactThickness" DataField="NoMinImpactThickness" SortField="NoMinImpactThickness" HeaderText="无冲击最小厚度" Width="110px" />
                        <f:RenderField ColumnID="NoMaxImpactThickness" DataField="NoMaxImpactThickness" SortField="NoMaxImpactThickness" HeaderText="无冲击最大厚度" Width="110px" />
                        <f:RenderField ColumnID="IsHotTreatment" DataField="IsHotTreatment" SortField="IsHotTreatment" HeaderText="IsHotTreatment" Width="110px" />
                        <f:RenderField ColumnID="StandardId" DataField="StandardId" SortField="StandardId" HeaderText="StandardId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" Width="110px" />
                        <f:RenderField ColumnID="JointType" DataField="JointType" SortField="JointType" HeaderText="接头形式" Width="110px" />
                        <f:RenderField ColumnID="Motorization" DataField="Motorization" SortField="Motorization" HeaderText="机动化程度" Width="110px" />
                        <f:RenderField ColumnID="ProtectiveGas" DataField="ProtectiveGas" SortField="ProtectiveGas" HeaderText="保护气体" Width="110px" />
                        <f:RenderField ColumnID="Stretching" DataField="Stretching" SortField="Stretching" HeaderText="拉伸" Width="110px" />
                        <f:RenderField ColumnID="Bend" DataField="Bend" SortField="Bend" HeaderText="弯曲" Width="110px" />
                        <f:RenderField ColumnID="ToAttack" DataField="ToAttack" SortField="ToAttack" HeaderText="冲击" Width="110px" />
                        <f:RenderField ColumnID="Others" DataField="Others" SortField="Others" HeaderText="其他" Width="110px" />
                        <f:RenderField ColumnID="SteelName1" DataField="SteelName1" SortField="SteelName1" HeaderText="材质1" Width="110px" />
                        <f:RenderField ColumnID="SteelName2" DataField="SteelName2" SortField="SteelName2" HeaderText="材质2" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass1" DataField="MaterialClass1" SortField="MaterialClass1" HeaderText="材料类别1" Width="110px" />
                        <f:RenderField ColumnID="MaterialClass2" DataField="MaterialClass2" SortField="MaterialClass2" HeaderText="材料类别2" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup1" DataField="MaterialGroup1" SortField="MaterialGroup1" HeaderText="材料组别1" Width="110px" />
                        <f:RenderField ColumnID="MaterialGroup2" DataField="MaterialGroup2" SortField="MaterialGroup2" HeaderText="材料组别2" Width="110px" />
                        <f:RenderField ColumnID="WeldMethodName" DataField="WeldMethodName" SortField="WeldMethodName" HeaderText="焊接方法" Width="110px" />
                        <f:RenderField ColumnID="StandardCode" DataField="StandardCode" SortField="StandardCode" HeaderText="标准" Width="110px" />
                        <f:TemplateField ColumnID="tflblNumber" HeaderText="lblNumber" Width="100px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" />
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
    </form>
</body>
</html>
