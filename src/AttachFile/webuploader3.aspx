<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="webuploader3.aspx.cs" Inherits="FineUIPro.Web.AttachFile.webuploader3" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>附件</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="附件" ShowHeader="false" ShowBorder="true"
            DataIDField="id" DataKeyNames="id" EnableCheckBoxSelect="true" EnableMultiSelect="true"
            OnRowCommand="Grid1_RowCommand">
            <Toolbars>
                <f:Toolbar ID="toolBar1" Position="Top" runat="server">
                    <Items>
                        <f:Button ID="btnSelectFiles" Text="选择文件" Icon="Add" EnablePostBack="false" OnClientClick="document.getElementById('uploadFiles').click();" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" OnClick="btnDelete_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="name" DataField="name" HeaderText="文件名" ExpandUnusedSpace="true" />
                <f:RenderField ColumnID="type" DataField="type" HeaderText="类型" Width="80px" />
                <f:RenderField ColumnID="size" DataField="size" HeaderText="大小（字节）" Width="110px" />
                <f:LinkButtonField ColumnID="Attach" HeaderText="下载" Width="60px" Text="下载" CommandName="Attach" />
                <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Width="60px" Text="删除" CommandName="Delete" ConfirmText="确定删除此文件？" />
            </Columns>
        </f:Grid>
        <%-- As in webuploader.aspx: the files picked go one by one to fileupload.ashx, which saves them under the attachment folder and
             lists them in this window's session; the grid then rebinds from that list. ParamStr is set on the first load
             only (a field, not kept in ViewState): after a postback the same value is made from AttachPath. --%>
        <input type="file" id="uploadFiles" multiple="multiple" style="display: none" onchange="uploadFiles(this)" />
        <script type="text/javascript">
            function uploadFiles(input) {
                var files = input.files, left = files.length;
                if (!left) { return; }
                for (var i = 0; i < files.length; i++) {
                    var data = new FormData();
                    data.append('file', files[i]);
                    var xhr = new XMLHttpRequest();
                    xhr.open('POST', 'fileupload.ashx?param=<%= HttpUtility.UrlEncode(ParamStr ?? "AttachFile.webuploader|" + AttachPath) %>');
                    xhr.onloadend = function () {
                        left--;
                        if (left === 0) { input.value = ''; __doPostBack('', 'RebindGrid'); }
                    };
                    xhr.send(data);
                }
            }
        </script>
    </form>
</body>
</html>
