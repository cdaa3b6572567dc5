<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldHotProcessCardEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.WeldHotProcessCardEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldHotProcessCardEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" LabelWidth="110px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtProjectName" Label="项目名称" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtHpcCode" Label="工艺卡编号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpUnitId" Label="单位" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpHpcId" Label="设计文件" OnSelectedIndexChanged="drpHpcId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:DropDownList ID="drpguandaocz" Label="管道材质" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtguandaogg" Label="管道规格" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtjietouxs" Label="接头形式" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtyijuhanpin" Label="依据焊评" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtkzxtxh" Label="控制系统型号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtjiareqixh" Label="加热器型号" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtcewenyq" Label="测温要求" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtbuchangdx" Label="补偿导线" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtjiaredaigd" Label="加热带规格" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtbwkuandu" Label="保温宽度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtbwcailao" Label="保温材料" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtbwdianshu" Label="测温点数" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:CheckBoxList ID="cblhanhouchl" Label="焊后处理" runat="server"><f:CheckItem Text="后热" Value="后热" /><f:CheckItem Text="消氢" Value="消氢" /><f:CheckItem Text="热处理" Value="热处理" /></f:CheckBoxList>
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtjiaresd" Label="加热速度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtbwwendu" Label="保温温度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtbwshijian" Label="保温时间" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtlenquesd" Label="冷却速度" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtewailq" Label="额外冷却" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:TextBox ID="txtqishuyq" Label="其他要求" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:FileUpload ID="FileUpload1" Label="测温点示例图" OnClick="FileUpload1_Click" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:FileUpload ID="FileUpload2" Label="理论后热带示例图" OnClick="FileUpload2_Click" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Image ID="imgCewendianshc" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Image ID="imgLilunhanhou" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
    </form>
</body>
</html>
