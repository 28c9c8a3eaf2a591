<%@ Page Language="C#" CodeFile="DownloadDetail.aspx.cs" Inherits="DownloadDetail" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblTitle" runat="server" Text="下载中心" /></h2>
    <div id="ContentDiv" runat="server"></div>
    <div id="PNDiv" runat="server"></div>
    <h3>最新下载</h3>
    <ul id="DownloadUL" runat="server"></ul>
    <h3>下载分类</h3>
    <ul id="firstpane" runat="server" class="left_snav_ul"></ul>
    <asp:Label ID="lblFileType" runat="server" Text="文件类型：" Visible="false" />
    <asp:Label ID="lblFileSize" runat="server" Text="文件大小：" Visible="false" />
    <asp:Label ID="lblDownloads" runat="server" Text="下载次数：" Visible="false" />
    <asp:Label ID="lblCreateDate" runat="server" Text="发布日期：" Visible="false" />
    <asp:Label ID="lblDownload" runat="server" Text="立即下载" Visible="false" />
    <asp:Label ID="lblPrev" runat="server" Text="上一篇：" Visible="false" />
    <asp:Label ID="lblNext" runat="server" Text="下一篇：" Visible="false" />
</form>
</body>
</html>
