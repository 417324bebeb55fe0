/*
 * Runs a three-step registration for a plate-number applicant, switching between Panel1, Panel2
 * and Panel3 on one page. Each forward button checks and consumes the session validate code,
 * copies earlier entries into later confirmation fields through startup script, and compares them
 * on the next step. The last step builds an M_SUser from the fields of all three panels and
 * inserts it. It then stores the new id in session as msid and redirects to getNum.aspx, which
 * requires that session value to match its query string. Button4 and Button5 step back without
 * checks.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using ZoomLa.Common;
    using ZoomLa.Model;
    using ZoomLa.BLL;
    
    
    public partial class SelNum_index : System.Web.UI.Page {
        
        B_SNum bs = new B_SNum();
        B_SUser bu = new B_SUser();
        
        protected void Page_Load(object sender, EventArgs e) {
        
        }
        
        protected void Button1_Click(object sender, EventArgs e) {
            // The one-time code is handled as in the other steps: read, removed, then compared
            // with the trimmed, lowercased input.
            string validateCode = Session["ValidateCode"] == null ? null : Session["ValidateCode"].ToString();
            Session.Remove("ValidateCode");
            if (TxtValidateCode.Text.Trim().ToLower() == validateCode)
            {
                Panel1.Visible =false;
                Panel2.Visible = true;
                // The step-one name is copied into step two on the server, while the ID number
                // goes into TextBox15 by script; JavaScriptStringEncode escapes quotes and
                // backslashes so the text stays inside the JavaScript string literal.
                TextBox5.Text = TextBox1.Text;
                System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                sbJS.Append("document.getElementById(\"TextBox15\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox2.Text) + "\";");
                sbJS.Append("</script>");
                Page.ClientScript.RegisterStartupScript(this.GetType(), "Showpas", sbJS.ToString());
                // Label1 carries the title of whichever panel is shown.
                Label1.Text="机动车所有人信息";
            }
            else
            {
                System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                sbJS.Append("alert(\"验证码错误\");");
                sbJS.Append("</script>");
                Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErr", sbJS.ToString());
            }
        }
        protected void Button4_Click(object sender, EventArgs e)
        {
            // Goes back from step two to step one; no code is checked or consumed.
            Panel1.Visible = true;
            Panel2.Visible = false;
            Label1.Text = "身份验证";
        }
        protected void Button2_Click(object sender, EventArgs e) {
       
        string validateCode = Session["ValidateCode"] == null ? null : Session["ValidateCode"].ToString();
            Session.Remove("ValidateCode");
            // TextBox9 holds the code for this step.
            if (TextBox9.Text.Trim().ToLower() == validateCode)
            {
                // The step-one ID number, placed in TextBox15, must equal the one entered again in
                // TextBox6.
                if (TextBox15.Text.Trim() == TextBox6.Text.Trim())
                {
                    Panel3.Visible = true;
                    Panel2.Visible = false;
                    System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                    sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                    // The VIN and invoice number from TextBox3 and TextBox4 are copied into
                    // TextBox10 and TextBox11 for step three to compare.
                    sbJS.Append("document.getElementById(\"TextBox10\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox3.Text) + "\"" + ";" + "document.getElementById(\"TextBox11\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox4.Text) + "\"" + ";");
                    sbJS.Append("</script>");
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrrr", sbJS.ToString());
                    Label1.Text = "机动车信息";
                }
                else
                {
                    System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                    sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                    // On failure TextBox15 is filled again from TextBox2, so the copied ID number
                    // is back on the redisplayed step two.
                    sbJS.Append("alert(\"身份验证错误\");" + "document.getElementById(\"TextBox15\").value = \""+HttpUtility.JavaScriptStringEncode(TextBox2.Text)+"\";");
                    sbJS.Append("</script>");
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrrr", sbJS.ToString());
                }
            }
            else
            {
                System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                sbJS.Append("alert(\"验证码错误\");" + "document.getElementById(\"TextBox15\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox2.Text) + "\";");
                sbJS.Append("</script>");
                Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrr", sbJS.ToString());
            }
        }
        protected void Button3_Click(object sender, EventArgs e) {

            string validateCode = Session["ValidateCode"] == null ? null : Session["ValidateCode"].ToString();
            Session.Remove("ValidateCode");
            // TextBox14 holds the code for this step.
            if (TextBox14.Text.Trim().ToLower() == validateCode)
            {
                // Step three passes only if TextBox20 repeats the VIN in TextBox10 and TextBox12
                // repeats the invoice number in TextBox11.
                if (TextBox10.Text.Trim() == TextBox20.Text.Trim() && TextBox11.Text.Trim() == TextBox12.Text.Trim())
                {
                    ZoomLa.Model.M_SUser m = new ZoomLa.Model.M_SUser();
                    m.Uname = TextBox1.Text;
                    m.IDnum = TextBox2.Text;
                    // Number and date fields go through DataConverter CLng and CDate; the invoice
                    // number was compared as text above but is stored as a number.
                    m.IDType = DataConverter.CLng(DropDownList1.SelectedValue);
                    m.VinNum = TextBox3.Text;
                    m.Invoice = DataConverter.CLng(TextBox4.Text);
                    m.InvoiceTime = DataConverter.CDate(TextBox13.Text);
                    m.jinkou = DataConverter.CLng(RadioButtonList1.SelectedValue);
                    m.LivingNum = TextBox7.Text;
                    m.tel = TextBox8.Text;
                    m.motel = TextBox16.Text;
                    m.adress = TextBox17.Text;
                    m.adressgo = TextBox18.Text;
                    m.postcode = TextBox19.Text;
                    m.addtime = System.DateTime.Now;
                    // addtime and endtime are set three days apart, the same window getNum.aspx
                    // sets again when a number is reserved.
                    m.endtime = System.DateTime.Now.AddDays(3);
                    int msid = bu.GetInsert(m);
                    // The new id must be in session before the redirect, because getNum.aspx
                    // compares it with the msid query value.
                    Session["msid"] = msid;
                    Response.Redirect("getNum.aspx?msid=" + msid);
                }
                else
                {
                    System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                    sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                    // Both error branches fill TextBox10 and TextBox11 again so the copied values
                    // reappear on the redisplayed step three.
                    sbJS.Append("document.getElementById(\"TextBox10\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox3.Text) + "\"" + ";" + "document.getElementById(\"TextBox11\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox4.Text) + "\"" + ";");
                    sbJS.Append("alert(\"发票号或车辆识别代号输入错误\");");
                    sbJS.Append("</script>");
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrrrr", sbJS.ToString());
                }

            }
            else
            {
                System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                sbJS.Append("document.getElementById(\"TextBox10\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox3.Text) + "\"" + ";" + "document.getElementById(\"TextBox11\").value = \"" + HttpUtility.JavaScriptStringEncode(TextBox4.Text) + "\"" + ";");
                sbJS.Append("alert(\"验证码错误\");");
                sbJS.Append("</script>");
                Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrsr", sbJS.ToString());
            }
        }
        protected void Button5_Click(object sender, EventArgs e)
        {
            // Goes back from step three to step two without checking any code.
            Panel2.Visible = true;
            Panel3.Visible = false;
            Label1.Text = "机动车所有人信息";
        }
    }
}
