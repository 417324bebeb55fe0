<%@ Page Language="C#" AutoEventWireup="true" CodeFile="getNum.aspx.cs" Inherits="ASP.SelNum_getNum" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>鲁E号牌选号</title>
<script type="text/javascript">
    // 选此号: 记下号码的 s_id 并显示号码
    function getnum(name, id) {
        document.getElementById("HiddenNum").value = id;
        document.getElementById("ChosenNum").innerHTML = name;
    }
    // 软键盘: 号码与查询式样用的字符, 点击即输入到 box
    var keyBox;
    function ShowSoftKeyboard(box) {
        var keys = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ?", html = "";
        keyBox = box;
        for (var i = 0; i < keys.length; i++)
            html += "<input type=\"button\" value=\"" + keys.charAt(i) + "\" onclick=\"keyBox.value += this.value\" />";
        html += "<input type=\"button\" value=\"退格\" onclick=\"keyBox.value = keyBox.value.slice(0, -1)\" />";
        html += "<input type=\"button\" value=\"关闭\" onclick=\"this.parentNode.innerHTML = ''\" />";
        document.getElementById("SoftKeyboard").innerHTML = html;
    }
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:HiddenField ID="HiddenSid" runat="server" />
<asp:HiddenField ID="HiddenNum" runat="server" />
号码(?代表任意一个字符) <asp:TextBox ID="TxtNum" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="清空" OnClick="Button2_Click" />
<div id="SoftKeyboard"></div>
<asp:GridView ID="gvCard" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField HeaderText="号码"><ItemTemplate><%# getName(Eval("Num")) %></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="选号"><ItemTemplate><%# getsuo(Eval("SUserID"), Eval("Num"), Eval("s_id")) %></ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
共 <asp:Label ID="Allnum" runat="server" /> 个号码, 每页 <asp:Label ID="PageSize" runat="server" /> 个, 第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageCount" runat="server" /> 页
<asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Uppage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Button1_Click" /> 页
<p>已选号码: 鲁E•<b id="ChosenNum"></b>
验证码 <asp:TextBox ID="TxtValidateCode" runat="server" /> <img src="ValidateCode.aspx" alt="验证码" />
<asp:Button ID="Button3" runat="server" Text="确定选号" OnClick="Button3_Click" /></p>
<div id="bbn"></div>
</form>
</body>
</html>
