<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OtherDesignInput.aspx.cs" Inherits="FineUIPro.Web.Design.OtherDesignInput" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>OtherDesignInput</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Form ID="Form2" runat="server" ShowHeader="false" ShowBorder="false" LabelWidth="160px"><Items>
                <f:TextBox ID="txtDesignInputChName" Label="Design Input Ch Name" runat="server" />
                <f:TextBox ID="txtDesignInputEnName" Label="Design Input En Name" runat="server" />
                <f:TextBox ID="txtDesignInputNo" Label="Design Input No" runat="server" />
                <f:DropDownList ID="drpIssuedDiscipline" Label="Issued Discipline" runat="server"><f:ListItem Text="- 请选择 -" Value="0" /><f:ListItem Text="项目经理 PM" Value="90-项目经理 PM" /><f:ListItem Text="工艺 Process" Value="01-工艺 Process" /><f:ListItem Text="配管 Piping" Value="50-配管 Piping" /><f:ListItem Text="给排水 Plumbing" Value="30-给排水 Plumbing" /><f:ListItem Text="自控 Instrument" Value="70-自控 Instrument" /><f:ListItem Text="电气 Electrical" Value="60-电气 Electrical" /><f:ListItem Text="电信 Telecomm." Value="65-电信 Telecomm." /><f:ListItem Text="设备 Equipment" Value="40-设备 Equipment" /><f:ListItem Text="建筑 Architectral" Value="20-建筑 Architectral" /><f:ListItem Text="结构 Structure" Value="70-结构 Structure" /><f:ListItem Text="总图 Master plan" Value="10-总图 Master plan" /><f:ListItem Text="暖通 HVAC" Value="20-暖通 HVAC" /><f:ListItem Text="概算 Cost Eng." Value="92-概算 Cost Eng." /></f:DropDownList>
                <f:DropDownList ID="drpReceivedDiscipline" Label="Received Discipline" runat="server"><f:ListItem Text="- 请选择 -" Value="0" /><f:ListItem Text="项目经理 PM" Value="90-项目经理 PM" /><f:ListItem Text="工艺 Process" Value="01-工艺 Process" /><f:ListItem Text="配管 Piping" Value="50-配管 Piping" /><f:ListItem Text="给排水 Plumbing" Value="30-给排水 Plumbing" /><f:ListItem Text="自控 Instrument" Value="70-自控 Instrument" /><f:ListItem Text="电气 Electrical" Value="60-电气 Electrical" /><f:ListItem Text="电信 Telecomm." Value="65-电信 Telecomm." /><f:ListItem Text="设备 Equipment" Value="40-设备 Equipment" /><f:ListItem Text="建筑 Architectral" Value="20-建筑 Architectral" /><f:ListItem Text="结构 Structure" Value="70-结构 Structure" /><f:ListItem Text="总图 Master plan" Value="10-总图 Master plan" /><f:ListItem Text="暖通 HVAC" Value="20-暖通 HVAC" /><f:ListItem Text="概算 Cost Eng." Value="92-概算 Cost Eng." /></f:DropDownList>
                </Items></f:Form>
            </Items>
            <Toolbars><f:Toolbar ID="Toolbar1" Position="Bottom" runat="server"><Items><f:ToolbarFill runat="server" />
                <f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
                <f:Button ID="btnClose" Text="Close" runat="server" EnablePostBack="false" />
            </Items></f:Toolbar></Toolbars>
        </f:Panel>
    </form>
</body>
</html>
