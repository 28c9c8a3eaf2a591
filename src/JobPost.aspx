<%@ Page Language="C#" CodeFile="JobPost.aspx.cs" Inherits="JobPost" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblTitle" runat="server" Text="在线应聘" /></h2>
    <p>应聘岗位：<asp:TextBox ID="txtTitle" runat="server" ReadOnly="true" /></p>
    <p>您的姓名：<asp:TextBox ID="txtName" runat="server" /></p>
    <p>联系电话：<asp:TextBox ID="txtPhone" runat="server" /></p>
    <p>电子邮箱：<asp:TextBox ID="txtEmail" runat="server" /></p>
    <p>联系地址：<asp:TextBox ID="txtAddress" runat="server" /></p>
    <p>出生年月：<asp:TextBox ID="txtBirthday" runat="server" /></p>
    <p>毕业院校：<asp:TextBox ID="txtSchool" runat="server" /></p>
    <p>学历专业：<asp:TextBox ID="txtMajor" runat="server" /></p>
    <p>教育经历：<asp:TextBox ID="txtEducation" runat="server" TextMode="MultiLine" /></p>
    <p>工作经历：<asp:TextBox ID="txtExperiences" runat="server" TextMode="MultiLine" /></p>
    <p>自我评价：<asp:TextBox ID="txtEvaluation" runat="server" TextMode="MultiLine" /></p>
    <p>验证码：<asp:TextBox ID="txtCode" runat="server" /> <img src="CheckCode.ashx" alt="" onclick="this.src='CheckCode.ashx?'+Math.random()" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" /> <asp:Button ID="btnReset" runat="server" Text="重置" OnClick="btnReset_Click" /></p>
    <h3>职位分类</h3>
    <ul id="firstpane" runat="server" class="left_snav_ul"></ul>
    <asp:Label ID="lblRequired" runat="server" Text="必填" Visible="false" />
    <asp:Label ID="lblVerificationCode" runat="server" Text="验证码" Visible="false" />
    <asp:Label ID="lblAlert1" runat="server" Text="请填写必填项！" Visible="false" />
    <asp:Label ID="lblAlert2" runat="server" Text="验证码已失效，请刷新验证码！" Visible="false" />
    <asp:Label ID="lblAlert3" runat="server" Text="验证码错误！" Visible="false" />
    <asp:Label ID="lblAlert4" runat="server" Text="提交成功，感谢您的应聘！" Visible="false" />
</form>
</body>
</html>
