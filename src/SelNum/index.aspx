<%@ Page Language="C#" AutoEventWireup="true" CodeFile="index.aspx.cs" Inherits="ASP.SelNum_index" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>鲁E号牌自编选号</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="Label1" runat="server" Text="身份验证" /></h3>
<asp:Panel ID="Panel1" runat="server">
    姓名 <asp:TextBox ID="TextBox1" runat="server" /><br />
    证件类型 <asp:DropDownList ID="DropDownList1" runat="server">
        <asp:ListItem Value="1">居民身份证</asp:ListItem>
        <asp:ListItem Value="2">军官证</asp:ListItem>
        <asp:ListItem Value="3">护照</asp:ListItem>
    </asp:DropDownList><br />
    证件号码 <asp:TextBox ID="TextBox2" runat="server" /><br />
    车辆识别代号 <asp:TextBox ID="TextBox3" runat="server" /><br />
    发票号 <asp:TextBox ID="TextBox4" runat="server" /><br />
    验证码 <asp:TextBox ID="TxtValidateCode" runat="server" /> <img src="ValidateCode.aspx" alt="验证码" /><br />
    <asp:Button ID="Button1" runat="server" Text="下一步" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
    姓名 <asp:TextBox ID="TextBox5" runat="server" /><br />
    证件号码 <asp:TextBox ID="TextBox15" runat="server" /><br />
    再次输入证件号码 <asp:TextBox ID="TextBox6" runat="server" /><br />
    暂住证号 <asp:TextBox ID="TextBox7" runat="server" /><br />
    固定电话 <asp:TextBox ID="TextBox8" runat="server" /><br />
    移动电话 <asp:TextBox ID="TextBox16" runat="server" /><br />
    住所地址 <asp:TextBox ID="TextBox17" runat="server" /><br />
    邮寄地址 <asp:TextBox ID="TextBox18" runat="server" /><br />
    邮政编码 <asp:TextBox ID="TextBox19" runat="server" /><br />
    验证码 <asp:TextBox ID="TextBox9" runat="server" /> <img src="ValidateCode.aspx" alt="验证码" /><br />
    <asp:Button ID="Button4" runat="server" Text="上一步" OnClick="Button4_Click" />
    <asp:Button ID="Button2" runat="server" Text="下一步" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server" Visible="false">
    车辆识别代号 <asp:TextBox ID="TextBox10" runat="server" /><br />
    再次输入车辆识别代号 <asp:TextBox ID="TextBox20" runat="server" /><br />
    发票号 <asp:TextBox ID="TextBox11" runat="server" /><br />
    再次输入发票号 <asp:TextBox ID="TextBox12" runat="server" /><br />
    开票日期 <asp:TextBox ID="TextBox13" runat="server" /><br />
    是否进口 <asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Value="0" Selected="True">国产</asp:ListItem>
        <asp:ListItem Value="1">进口</asp:ListItem>
    </asp:RadioButtonList>
    验证码 <asp:TextBox ID="TextBox14" runat="server" /> <img src="ValidateCode.aspx" alt="验证码" /><br />
    <asp:Button ID="Button5" runat="server" Text="上一步" OnClick="Button5_Click" />
    <asp:Button ID="Button3" runat="server" Text="提交" OnClick="Button3_Click" />
</asp:Panel>
</form>
</body>
</html>
