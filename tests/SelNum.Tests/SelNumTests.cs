/*
 * Drives the running site end to end over HTTP. The Site fixture deletes the database, starts the
 * site and can query the database with the sqlite3 tool. Browser keeps cookies, replays the hidden
 * form fields of the last page and reads captcha images with tesseract. The tests walk through the
 * three registration steps and the number-choosing page. Post always submits to the last URL
 * reached, so calls must follow the page flow.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// 用 run.sh 在新建的库上启动网站
public class Site : IDisposable
{
    /// <summary>
    /// Five folders up from the test binaries is taken as the repository root that holds run.sh and
    /// src.
    /// </summary>
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
    readonly Process run;

    public Site()
    {
        File.Delete(Path.Combine(Root, "src/App_Data/SelNum.db"));
        run = Process.Start(new ProcessStartInfo("sh", "run.sh") { WorkingDirectory = Root });
        // Polls once a second for up to 120 tries and returns once index.aspx shows its
        // identity-check text. Connection errors during start-up are ignored.
        for (int i = 0; i < 120; i++, Thread.Sleep(1000))
            try { if (new Browser().Get("index.aspx").Contains("身份验证")) return; } catch (HttpRequestException) { }
        throw new Exception("网站没有启动");
    }

    /// <summary>
    /// Kill(true) also ends the processes that run.sh started.
    /// </summary>
    public void Dispose() => run.Kill(true);

    public static string Sql(string query)
    {
        // sqlite3 joins multiple columns with |, which is the form the assertions compare against.
        Process p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(Root, "src/App_Data/SelNum.db"), query }) { RedirectStandardOutput = true });
        return p.StandardOutput.ReadToEnd().Trim();
    }
}

// 如浏览器一样: 带 Cookie, 提交时带回页面的隐藏字段 (__VIEWSTATE, __EVENTVALIDATION 等)
public class Browser
{
    /// <summary>
    /// Each Browser has its own cookie container, so each instance is a separate session.
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/SelNum/") };
    public string Html, Code;
    public Uri Url;

    /// <summary>
    /// Relative URLs resolve against the page last read, or against the site root if no page has
    /// been read yet.
    /// </summary>
    public string Get(string url) => Read(http.GetAsync(new Uri(Url ?? http.BaseAddress, url)).Result);

    // 验证码给 null 时, 如用户一样读图片上的字 (tesseract) 填入, 读错了换一张再填
    public string Post(params string[] fields)
    {
        // The loop repeats at most ten times, and only when the captcha was read by OCR and the
        // page reports a captcha error.
        for (int tries = 0; ; tries++)
        {
            var form = new Dictionary<string, string>();
            // Hidden inputs are read again from the current page on each try, so a retry posts the
            // state of the page just received.
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\"[^>]* name=\"([^\"]+)\"[^>]* value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            Code = null;
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1] ?? (Code = ReadCode());
            Read(http.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
            // An explicit code such as "x" is posted only once, so a test can assert on the error
            // page.
            if (Code == null || tries == 9 || !Html.Contains("验证码错误")) return Html;
        }
    }

    string ReadCode()
    {
        // --psm 7 treats the image as a single line of text, and the whitelist limits recognition
        // to the listed characters.
        Process p = Process.Start(new ProcessStartInfo("tesseract", "stdin stdout --psm 7 -c tessedit_char_whitelist=abcdefghjkmnpqrstuvwxyz23456789") { RedirectStandardInput = true, RedirectStandardOutput = true });
        // The image is fetched with this browser's cookies, so it belongs to this session.
        p.StandardInput.BaseStream.Write(Bytes("ValidateCode.aspx"));
        p.StandardInput.Close();
        return p.StandardOutput.ReadToEnd().Trim();
    }

    string Read(HttpResponseMessage r)
    {
        // Recording the final URL after any redirect lets later posts and relative gets target the
        // page actually shown, for example getNum.aspx?msid=5 after step 3.
        Url = r.RequestMessage.RequestUri;
        return Html = r.Content.ReadAsStringAsync().Result;
    }

    public byte[] Bytes(string url) => http.GetByteArrayAsync(url).Result;
}

public class SelNumTests : IClassFixture<Site>
{
    /// <summary>
    /// These owner details are reused across steps, and the later pages must echo them back.
    /// </summary>
    const string ID = "370602199001011234", Vin = "LSVAB4189E2100001", Invoice = "12345678";

    /// <summary>
    /// Opens a new session and passes step 1 with an OCR-read captcha, leaving the browser on the
    /// owner-details page.
    /// </summary>
    static Browser Step2()
    {
        Browser b = new Browser();
        b.Get("index.aspx");
        b.Post("TextBox1", "张三", "DropDownList1", "2", "TextBox2", ID, "TextBox3", Vin, "TextBox4", Invoice, "TxtValidateCode", null, "Button1", "下一步");
        return b;
    }

    // 页面脚本把证件号码填进 TextBox15, 把识别代号与发票号填进 TextBox10, TextBox11
    static string Step2Post(Browser b, string again, string code = null) =>
        b.Post("TextBox15", ID, "TextBox6", again, "TextBox7", "暂001", "TextBox16", "13800000000", "TextBox17", "烟台", "TextBox9", code, "Button2", "下一步");

    /// <summary>
    /// vin is the re-typed identification code that has to match Vin, and a null code is read by
    /// OCR.
    /// </summary>
    static string Step3Post(Browser b, string vin, string code = null) =>
        b.Post("TextBox10", Vin, "TextBox11", Invoice, "TextBox20", vin, "TextBox12", Invoice, "TextBox13", "2026-12-01", "RadioButtonList1", "1", "TextBox14", code, "Button3", "提交");

    [Fact]
    public void Step1_IdentityNeedsCaptcha()
    {
        Browser b = new Browser();
        b.Get("index.aspx");
        Assert.Contains("验证码错误", b.Post("TextBox1", "张三", "TxtValidateCode", "x", "Button1", "下一步"));
        Assert.Contains("id=\"TextBox1\"", b.Html);
        b = Step2();
        Assert.Contains("机动车所有人信息", b.Html);
        // The ID typed in step 1 is written into the page script of step 2.
        Assert.Contains("\"TextBox15\").value = \"" + ID + "\"", b.Html);
        b = new Browser();
        b.Get("index.aspx");
        // A quote in the input comes back escaped inside the script string.
        Assert.Contains("value = \"12\\\"34\"", b.Post("TextBox2", "12\"34", "TxtValidateCode", null, "Button1", "下一步"));
    }

    [Fact]
    public void Step2_OwnerIdMustMatch()
    {
        Browser b = Step2();
        Assert.Contains("验证码错误", Step2Post(b, ID, "x"));
        // A re-typed ID that differs from the one given in step 1 is rejected.
        Assert.Contains("身份验证错误", Step2Post(b, "370602199001019999"));
        // Going back restores step 1 with the name that was typed.
        Assert.Contains("value=\"张三\" name=\"TextBox1\"", b.Post("Button4", "上一步"));
        b.Post("TxtValidateCode", null, "Button1", "下一步");
        Assert.Contains("\"TextBox10\").value = \"" + Vin + "\"", Step2Post(b, ID));
    }

    [Fact]
    public void Step3_RegistersOwnerAndOpensGetNum()
    {
        Browser b = Step2();
        Step2Post(b, ID);
        Assert.Contains("验证码错误", Step3Post(b, Vin, "x"));
        Assert.Contains("发票号或车辆识别代号输入错误", Step3Post(b, "LSVAB4189E2100002"));
        Assert.Contains("id=\"TextBox6\"", b.Post("Button5", "上一步"));
        Step2Post(b, ID);
        Step3Post(b, Vin);
        // The new su_id is taken from a query string that holds nothing but msid.
        string msid = Regex.Match(b.Url.Query, @"^\?msid=(\d+)$").Groups[1].Value;
        // IDType comes from the step 1 list and jinkou from RadioButtonList1.
        Assert.Equal("张三|2|" + Vin + "|" + Invoice + "|1|13800000000", Site.Sql("select Uname,IDType,VinNum,Invoice,jinkou,motel from ZL_SUser where su_id=" + msid));
    }

    [Fact]
    public void GetNum_ListsTwentyAPage()
    {
        Browser b = new Browser();
        Assert.Contains("非法操作", b.Get("getNum.aspx"));
        b.Get("getNum.aspx?msid=1");
        // The first page shows 20 rows out of 24 in all, which leaves 4 for page two.
        Assert.Equal(20, Regex.Matches(b.Html, "鲁E•<b>").Count);
        Assert.Contains("id=\"Allnum\">24<", b.Html);
        // A space in msid comes back as + in the paging links.
        Assert.Contains("msid=1+2>首页", new Browser().Get("getNum.aspx?msid=1 2"));
        string next = Regex.Match(b.Html, "<a href=([^>]+)>下一页").Groups[1].Value;
        // Picking page 2 from the list (a postback) and following the next-page link must both
        // show the same last 4 rows.
        Assert.Equal(4, Regex.Matches(b.Post("__EVENTTARGET", "DropDownList1", "DropDownList1", "2"), "鲁E•<b>").Count);
        Assert.Equal(4, Regex.Matches(b.Get(next), "鲁E•<b>").Count);
    }

    [Fact]
    public void GetNum_SearchesWithQuestionMark()
    {
        Browser b = new Browser();
        b.Get("getNum.aspx?msid=1");
        Assert.Contains("onfocus=\"ShowSoftKeyboard(this)\"", b.Html);
        b.Post("TxtNum", "?8?8", "Button1", "查询");
        // ? stands for one character: ?8?8 matches exactly these three numbers, in this order.
        Assert.Equal(new[] { "A8888", "J6868", "P5858" }, Regex.Matches(b.Html, "鲁E•<b>(\\w+)").Select(m => m.Groups[1].Value));
        b.Post("TxtNum", "?8?8", "Button2", "清空");
        Assert.DoesNotContain("鲁E•<b>", b.Html);
    }

    [Fact]
    public void GetNum_ChoosesANumber()
    {
        Browser b = Step2();
        Step2Post(b, ID);
        Step3Post(b, Vin);
        // Substring(6) drops the leading "?msid=".
        string msid = b.Url.Query.Substring(6);
        Assert.Contains("你还没有选号", b.Post("TxtValidateCode", null, "Button3", "确定选号"));
        // Takes the first number still offered as getnum('number','s_id').
        Match free = Regex.Match(b.Html, @"getnum\('(\w+)','(\d+)'\)");
        Browser other = new Browser();
        other.Get("getNum.aspx?msid=" + msid);
        // Another session that opens the same msid can't choose a number for that owner.
        Assert.Contains("非法操作", other.Post("HiddenNum", free.Groups[2].Value, "TxtValidateCode", null, "Button3", "确定选号"));
        Assert.Contains("验证码错误", b.Post("HiddenNum", free.Groups[2].Value, "TxtValidateCode", "x", "Button3", "确定选号"));
        Assert.Contains("选号成功", b.Post("HiddenNum", free.Groups[2].Value, "TxtValidateCode", null, "Button3", "确定选号"));
        Assert.Contains("请在三个工作日内到车管所大厅办理相关手续", b.Html);
        // An owner who already has a number can't choose a second one.
        Assert.Contains("你已选过号", b.Post("HiddenNum", "24", "TxtValidateCode", null, "Button3", "确定选号"));
        // A successful choice is stored on both sides: the number's SUserID and the owner's SNID.
        Assert.Equal(msid, Site.Sql("select SUserID from ZL_SNum where s_id=" + free.Groups[2].Value));
        Assert.Equal(free.Groups[2].Value, Site.Sql("select SNID from ZL_SUser where su_id=" + msid));
        b.Get("getNum.aspx?msid=" + msid);
        Assert.Contains(free.Groups[1].Value + "</b></td><td><span style=\"color:red\">已选</span>", b.Html);
        Assert.DoesNotContain("getnum('" + free.Groups[1].Value + "'", b.Html);
        // Submitting the owner's own number again reports it as already chosen.
        Assert.Contains("此号码已被选", b.Post("HiddenNum", free.Groups[2].Value, "TxtValidateCode", null, "Button3", "确定选号"));
        b.Get("getNum.aspx?msid=" + msid);
        // An s_id that matches no number is refused.
        Assert.Contains("非法操作", b.Post("HiddenNum", "999", "TxtValidateCode", null, "Button3", "确定选号"));
    }

    [Fact]
    public void ValidateCode_DrawsPngAndRefusesOtherCodes()
    {
        Browser b = new Browser();
        b.Get("index.aspx");
        Assert.Contains("验证码错误", b.Post("TxtValidateCode", "0", "Button1", "下一步"));
        // The captcha response starts with the PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, b.Bytes("ValidateCode.aspx").Take(4));
        Assert.Contains("机动车所有人信息", b.Post("TxtValidateCode", null, "Button1", "下一步"));
        string used = b.Code;
        b.Post("Button4", "上一步");
        // A captcha value that has already passed once is refused when posted again.
        Assert.Contains("验证码错误", b.Post("TxtValidateCode", used, "Button1", "下一步"));
    }
}
