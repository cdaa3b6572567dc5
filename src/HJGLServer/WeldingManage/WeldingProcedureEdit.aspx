<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingProcedureEdit.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.WeldingManage.WeldingProcedureEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊接工艺评定台账</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Form2" runat="server" />
        <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWeldingProcedureCode" Label="焊评编号" Required="true" ShowRedStar="true" MaxLength="50" runat="server" />
                        <f:DatePicker ID="txtCompileDate" Label="编制日期" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpSteel1" Label="材质1" Required="true" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpSteel1_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpSteel2" Label="材质2" AutoPostBack="true" OnSelectedIndexChanged="drpSteel2_SelectedIndexChanged" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtMaterialClass1" Label="材质类别1" Readonly="true" runat="server" />
                        <f:TextBox ID="txtMaterialClass2" Label="材质类别2" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtMaterialGroup1" Label="材质组别1" Readonly="true" runat="server" />
                        <f:TextBox ID="txtMaterialGroup2" Label="材质组别2" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtSpecifications" Label="规格" runat="server" />
                        <f:TextBox ID="txtWeldingModel" Label="焊材型号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWeldingGrade" Label="焊材牌号" runat="server" />
                        <f:TextBox ID="txtWeldingSpecifications" Label="焊材规格" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWeldingPosition" Label="焊接位置" runat="server" />
                        <f:DropDownList ID="drpWeldingMethodId" Label="焊接方法" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtMinImpactDia" Label="适用直径下限" NoDecimal="false" runat="server" />
                        <f:NumberBox ID="txtMaxImpactDia" Label="适用直径上限" NoDecimal="false" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtMinImpactThickness" Label="冲击厚度下限" NoDecimal="false" runat="server" />
                        <f:NumberBox ID="txtMaxImpactThickness" Label="冲击厚度上限" NoDecimal="false" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtNoMinImpactThickness" Label="无冲击厚度下限" NoDecimal="false" runat="server" />
                        <f:NumberBox ID="txtNoMaxImpactThickness" Label="无冲击厚度上限" NoDecimal="false" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpStandardId" Label="焊评标准" runat="server" />
                        <f:CheckBox ID="cbkIsHotTreatment" Label="热处理" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtJointType" Label="接头形式" runat="server" />
                        <f:TextBox ID="txtMotorization" Label="机动化程度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtProtectiveGas" Label="保护气体" runat="server" />
                        <f:TextBox ID="txtStretching" Label="拉伸" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtBend" Label="弯曲" runat="server" />
                        <f:TextBox ID="txtToAttack" Label="冲击" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtOthers" Label="其他" runat="server" />
                        <f:TextBox ID="txtRemark" Label="备注" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                    <Items>
                        <f:LinkButton ID="UploadAttach" Text="附件" OnClick="btnAttachUrl_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" ValidateForms="Form2" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
        <f:Window ID="Window1" Title="附件" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="700px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
