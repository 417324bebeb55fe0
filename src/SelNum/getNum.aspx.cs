/*
 * Lists plate numbers for the applicant whose id arrives as msid, and lets that applicant reserve
 * one. Page_Load checks msid, keeps it in HiddenSid and binds the starting list. Bind pages any
 * DataTable twenty rows at a time and builds first, previous, next and last links that carry msid
 * forward. The search and clear buttons rebind with a filtered or an empty table, while getName
 * and getsuo format grid cells. Button3 checks the one-time validate code, then links the number
 * in HiddenNum to the applicant in HiddenSid, updating the number record before the applicant
 * record and giving both a three-day window.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using ZoomLa.Common;
    using ZoomLa.BLL;
    using ZoomLa.Model;
    
    
    public partial class SelNum_getNum : System.Web.UI.Page {
        
        /// <summary>
        /// bs loads and updates number rows and bu loads and updates applicant rows, as the
        /// handlers below use them.
        /// </summary>
        B_SNum bs = new B_SNum();
        B_SUser bu = new B_SUser();
        
        protected void Page_Load(object sender, EventArgs e) {
            if (!Page.IsPostBack) {
                TxtNum.Attributes.Add("onfocus", "ShowSoftKeyboard(this)");
                // A missing or empty msid becomes "0", which is then refused; the pager links
                // built in Bind send this value again so paging keeps the applicant.
                HiddenSid.Value =string.IsNullOrEmpty(Request.QueryString["msid"]) ? "0":Request.QueryString["msid"];
                if (HiddenSid.Value == "0")
                {
                    function.WriteErrMsg("非法操作");
                }

                // HiddenNum starts at "0", and Button3 refuses to go on while it is still "0".
                HiddenNum.Value = "0";
                // The starting list comes from LikeSelect_All with an empty string, the same call
                // Button1 makes with the typed pattern.
                Bind(bs.LikeSelect_All(""));
            }
        }
        public string getName(object name)
        {
            return "鲁E•<b>" + name.ToString() + "</b>";
        }
        public string getsuo(object userid, object name, object ido)
        {
            // A row whose user id converts to a positive number is taken and gets a red label; any
            // other value gets a link that passes the number's name and id to the client getnum
            // function.
            int userids = DataConverter.CLng(userid);
            if (userids > 0)
            {
                return "<span style=\"color:red\">已选</span>";
            }
            else
            {
               return  "<a href=\"javascript:void(0);\" onclick=\"getnum('" + name + "','" + ido + "')\">选此号</a>";
            }
        }
        private void Bind(DataTable dt)
        {
            int currPage;
            // A postback from the page dropdown wins over the query string, so a page chosen there
            // overrides the value from a pager link.
            if (Request.Form["DropDownList1"] != null)
            {
                currPage = Convert.ToInt32(Request.Form["DropDownList1"]);
            }
            else
            {
                currPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
            }
            // A missing query value converts to 0 and the first-page link sends 0, so both land on
            // page 1; pages are 1-based here but PagedDataSource is 0-based, hence the minus one
            // below.
            if (currPage <= 0)
            {
                currPage = 1;
            }
            PagedDataSource pd = new PagedDataSource();
            pd.DataSource = dt.DefaultView;
            pd.AllowPaging = true;
            //---------绑定数据表----------
            pd.PageSize = 20;
            pd.CurrentPageIndex = currPage - 1;
            gvCard.DataSource = pd;
            gvCard.DataBind();
            // Allnum shows the total row count, not just the rows on this page.
            Allnum.Text = (dt.DefaultView.Count).ToString();
            //用Label显示页面信息
            int i;//记数，选择下拉框显示多少页
            int TotalPage = pd.PageCount;
            int PrePage = currPage - 1;
            int PageNext = currPage + 1;
            int endpage = TotalPage;
            // Example: 45 rows give a PageCount of 3; on page 3 PageNext stays 3 and next is
            // disabled, and on page 1 PrePage becomes 0 and previous is disabled.
            if (TotalPage <= currPage) { PageNext = TotalPage; Downpage.Enabled = false; } else { Downpage.Enabled = true; }
            if (PrePage <= 0) { PrePage = 0; Uppage.Enabled = false; } else { Uppage.Enabled = true; }
            Toppage.Text = "<a href=?Currentpage=0&msid="+Server.UrlEncode(HiddenSid.Value) +">首页</a>";
            Uppage.Text = "<a href=?Currentpage=" + PrePage + "&msid=" + Server.UrlEncode(HiddenSid.Value) + ">上一页</a>";
            Downpage.Text = "<a href=?Currentpage=" + PageNext + "&msid=" + Server.UrlEncode(HiddenSid.Value) + ">下一页</a>";
            Endpage.Text = "<a href=?Currentpage=" + endpage + "&msid=" + Server.UrlEncode(HiddenSid.Value) + ">尾页</a>";
            Nowpage.Text = currPage.ToString();
            PageCount.Text = TotalPage.ToString();
            PageSize.Text = pd.PageSize.ToString();
            // Dropdown pages are added only on the first load, so a later search that changes the
            // page count keeps the first list of pages.
            if (!Page.IsPostBack)
            {//如果不是重新加载的话则执行此代码段
                for (i = 1; i <= TotalPage; i++) { DropDownList1.Items.Add(i.ToString()); }
            }
        }
        
        protected void Button1_Click(object sender, EventArgs e)
        {
            // Each ? typed becomes _ before the pattern reaches LikeSelect_All, and the result is
            // paged from the current page value.
            string lstr = TxtNum.Text.Replace("?", "_");
            DataTable dt = bs.LikeSelect_All(lstr);
            Bind(dt);
        }
       
        protected void Button2_Click(object sender, EventArgs e)
        {
            TxtNum.Text = "";
            // Binding an empty table clears the grid and sets the total count to 0.
            DataTable dt = new DataTable();
            Bind(dt);
        }
        protected void Button3_Click(object sender, EventArgs e)
        {

            // The code is read and removed before comparing, so each code serves one attempt; with
            // no code in session the check fails, since the trimmed, lowercased input is never
            // null.
            string validateCode = Session["ValidateCode"] == null ? null : Session["ValidateCode"].ToString();
            Session.Remove("ValidateCode");
            if (TxtValidateCode.Text.Trim().ToLower() == validateCode)
            {
                if (HiddenNum.Value == "0")
                {
                    System.Text.StringBuilder sbErr = new System.Text.StringBuilder();
                    sbErr.Append("<script language=\"javascript\" type=\"text/javascript\">");
                    sbErr.Append("alert(\"你还没有选号\");");
                    sbErr.Append("</script>");
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrsrs", sbErr.ToString());
                    return;
                }
                ZoomLa.Model.M_SUser msu = bu.GetSelect(DataConverter.CLng(HiddenSid.Value));
                ZoomLa.Model.M_SNum msn = bs.GetSelect(DataConverter.CLng(HiddenNum.Value));
                // The msid in the URL must match the one index.aspx stored in session after
                // registering, and a number whose s_id is 0 is treated as not found.
                if (HiddenSid.Value != Convert.ToString(Session["msid"]) || msn.s_id == 0)
                {
                    function.WriteErrMsg("非法操作");
                }
                // A number already held by a user is refused, and so is an applicant who already
                // holds a number.
                if (msn.SUserID > 0)
                {
                    function.WriteErrMsg("此号码已被选");
                }
                if (msu.SNID > 0)
                {
                    function.WriteErrMsg("你已选过号");
                }
                // The number row is updated first and the applicant row second; both get the
                // current time and an end three days later.
                msn.SUserID=msu.su_id;
                msn.addtime= System.DateTime.Now;
                msn.endtime = System.DateTime.Now.AddDays(3);
                bs.GetUpdate(msn);
                msu.addtime = System.DateTime.Now;
                msu.endtime = System.DateTime.Now.AddDays(3);
                msu.SNID = msn.s_id;
                bu.GetUpdate(msu);
                System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                sbJS.Append("alert(\"选号成功\");");
                // On success the element bbn is replaced with instructions and a form download
                // link.
                sbJS.Append("   document.getElementById(\"bbn\").innerHTML = \"请在三个工作日内到车管所大厅办理相关手续,&nbsp;&nbsp;<a href=a.html>表格下载</a>\";");
                sbJS.Append("</script>");
                Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrsrs", sbJS.ToString());
            }
            else
            {
                System.Text.StringBuilder sbJS = new System.Text.StringBuilder();
                sbJS.Append("<script language=\"javascript\" type=\"text/javascript\">");
                sbJS.Append("alert(\"验证码错误\");");
                sbJS.Append("</script>");
                Page.ClientScript.RegisterStartupScript(this.GetType(), "ShowErrsr", sbJS.ToString());
            }
        }
}
}
