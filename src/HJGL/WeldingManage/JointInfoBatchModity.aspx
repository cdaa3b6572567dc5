<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointInfoBatchModity.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.JointInfoBatchModity" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointInfoBatchModity</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Label ID="txtJointNoS" Label="焊口号" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpInstallationId" Label="装置" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlSTE1" Label="材质1" OnSelectedIndexChanged="ddlSTE1_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlSTE2" Label="材质2" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlWLO_CODE" Label="焊接区域" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlJOTY_ID" Label="焊缝类型" OnSelectedIndexChanged="ddlJOTY_ID_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlJST_ID" Label="坡口类型" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlJointAttribute" Label="焊口属性" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlWME_ID" Label="焊接方法" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtDia" Label="外径" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtSize" Label="寸径" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtSch" Label="壁厚" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtJointDesc" Label="焊口规格" OnTextChanged="txtText_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtLastTemp" Label="后热温度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtCellTemp" Label="层间温度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtPrepareTemp" Label="预热温度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtElectricity" Label="电流" OnTextChanged="txtText_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpIsSpecial" Label="特殊焊口" runat="server">
                            <f:ListItem Text="否" Value="0" />
                            <f:ListItem Text="是" Value="1" />
                        </f:DropDownList>
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpNDTR_ID" Label="检测比例" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpJOT_QualifiedLevel" Label="合格等级" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtHardQuaStandard" Label="硬度合格标准" OnTextChanged="txtText_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlWeldSilk" Label="焊丝" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="ddlWeldMat" Label="焊条" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpIS_Proess" Label="是否热处理" OnSelectedIndexChanged="drpIS_Proess_SelectedIndexChanged" AutoPostBack="true" runat="server">
                            <f:ListItem Text="否" Value="0" />
                            <f:ListItem Text="是" Value="1" />
                        </f:DropDownList>
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownBox ID="drpProessTypes" Label="热处理类型" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Form ID="SimpleForm3" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="Label10" Label="请选择热处理类型：" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:CheckBoxList ID="RadioButtonList1" Label="热处理类型" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lb1" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtPressureTestPackageNo" Label="试压包号" OnTextChanged="txtText_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:NumberBox ID="txtWeldL" Label="焊缝长度" OnTextChanged="txtWeldL_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lbDef" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
    </form>
</body>
</html>
