<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FileManageList.aspx.cs" Inherits="FineUIPro.Web.FileManage.FileManageList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>文件管理</title>
    <script type="text/javascript">
        function CreateNew(type, id) { window.open('EditOffice.aspx?typeFlag=00&newofficetype=' + encodeURIComponent(type)); }
        function ShowOffice(id, oper) { window.open('EditOffice.aspx?typeFlag=00&docId=' + encodeURIComponent(id) + '&oper=' + oper); }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <table id="Table1" runat="server">
            <tr>
                <td>
                    <table id="tabbtn" runat="server">
                        <tr>
                            <td><asp:Image ID="image15" runat="server" ImageUrl="~/Images/Null.jpg" Width="1px" /></td>
                            <td>
                                <asp:DropDownList ID="DrpTemplateType" runat="server">
                                    <asp:ListItem Text="- 请选择 -" Value="0" />
                                    <asp:ListItem Text="Word 文档" Value="1" />
                                    <asp:ListItem Text="Excel 表格" Value="2" />
                                </asp:DropDownList>
                            </td>
                            <td><asp:ImageButton ID="btnAdd" runat="server" AlternateText="新建" ImageUrl="~/Images/Null.jpg" OnClick="btnAdd_Click" /></td>
                            <td><asp:ImageButton ID="imgbtnSearch" runat="server" AlternateText="查询" ImageUrl="~/Images/Null.jpg" OnClick="imgbtnSearch_Click" /></td>
                        </tr>
                    </table>
                </td>
            </tr>
        </table>
        <div id="divSearch" runat="server" visible="false">
            <asp:Label ID="Label1" runat="server" Text="文件名称" />
            <asp:TextBox ID="txtFileName" runat="server" />
            <asp:Label ID="Label2" runat="server" Text="类别" />
            <asp:DropDownList ID="drpFileSort" runat="server" />
            <asp:ImageButton ID="btnSearch" runat="server" AlternateText="查找" ImageUrl="~/Images/Null.jpg" OnClick="btnSearch_Click" />
            <asp:ImageButton ID="btnCancel" runat="server" AlternateText="取消" ImageUrl="~/Images/Null.jpg" OnClick="imgbtnCancel_Click" />
        </div>
        <asp:GridView ID="gvFileT" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="15"
            DataSourceID="ObjectDataSource1" DataKeyNames="FileId" OnDataBound="gvFileT_DataBound" OnRowCommand="gvFileT_RowCommand">
            <Columns>
                <asp:BoundField DataField="FileCode" HeaderText="文件编号" />
                <asp:BoundField DataField="FileName" HeaderText="文件名称" />
                <asp:TemplateField HeaderText="大小">
                    <ItemTemplate><%# ConvertSize(Eval("FileSize")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="FileDate" HeaderText="日期" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:LinkButton ID="lbtnEdit" runat="server" CommandName="click" CommandArgument='<%# Eval("FileId") %>' Text="编辑" />
                        <asp:LinkButton ID="lbtnFind" runat="server" CommandName="find" CommandArgument='<%# Eval("FileId") %>' Text="查看" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="BLL.Common_FileManageService"
            SelectMethod="GetFileManageList" OnSelecting="ObjectDataSource1_Selecting">
            <SelectParameters>
                <asp:Parameter Name="fileType" Type="String" />
                <asp:Parameter Name="fileName" Type="String" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
    </form>
</body>
</html>
