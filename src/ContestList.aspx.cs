/*
 * Lists the signed-in user's group-buy orders with paging and lets the user leave one. Page_Load
 * checks login, then acts on the "menu" and "cid" query values: "del" deletes the given order when
 * the user owns it and it is unsettled, then rebinds; "contest" only binds. Bind pages the rows
 * twelve to a page and builds the navigation links and page dropdown. The public helpers turn a
 * product id or order field into display strings: thumbnail tag, unit, price and status text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;
using ZoomLa.Components;
using ZoomLa.Common;

public partial class User_OrderForm_ContestList : System.Web.UI.Page
{
    B_UserOrderList buol = new B_UserOrderList();

    #region 页面初始化

    /// <summary>
    /// 用户的信息
    /// </summary>
    protected B_User buser = new B_User();
    protected B_Product bll = new B_Product();
    protected B_CartPro Cll = new B_CartPro();


    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            DataSecurity.StartProcessRequest();
            //检查用户是否已经登陆，如果没有登陆的话，则返回到登陆页面
            buser.CheckIsLogin();

            #region//用户登陆情况判断

            //用户登陆情况判断
            ZoomLa.Model.M_UserInfo info = buser.GetLogin();
            // The user name is shown on the page and later compared against the order row to
            // confirm ownership before a delete.
            string username = info.UserName;
            LblUserName.Text = username;
            LblSiteName.Text = SiteConfig.SiteInfo.SiteName;

            #endregion
            string menu = Request.QueryString["menu"];

            int id = 0;
            if (Request.QueryString["cid"] != null)
            {
                // A non-numeric cid makes Int32.Parse throw, so the catch below shows the message
                // and nothing is bound.
                id = Int32.Parse(Request.QueryString["cid"]);
            }
            switch (menu)
            {
                case "del":
                    DataTable myGouTable = buol.GetOrderListByUid(id);
                    // Only the first returned row is checked. If no row comes back or the name
                    // differs, nothing is deleted and the list is not bound.
                    if (myGouTable.Rows.Count != 0 && myGouTable.Rows[0]["UserName"].ToString() == username)
                    {
                        //判断团购商品是否已经进行结算，如果已经进行结算则无法退出拼团
                        if (myGouTable.Rows[0]["Settle"].ToString() == "0")
                        {
                            // The list is rebound only when the delete succeeds. A Settle value
                            // other than "0" or "1" leads to neither a delete nor a bind.
                            if (buol.DeleteByID(id))
                            {
                                Bind();
                            }
                        }
                        else if (myGouTable.Rows[0]["Settle"].ToString() == "1")
                        {
                            Response.Write("<script>window.alert(\"这个商品已经进入结算状态，无法退出团购！\");</script>");
                            Bind();
                        }
                    }
                    break;
                case "contest":
                  Bind();//绑定竞拍订单数据
                    break;
                // With no recognised menu value, Bind is never called, so the list stays empty.
                default:
                    break;
            }
        }
        catch (Exception ex)
        {
            Fun.MessBox(ex.Message, this.Page);
            return;
        }

    }

    #endregion

    #region 用户绑定拼团商品订单


    private void Bind()
    {
        #region 绑定订单数据----

        //普通用户
        DataTable dt2 =buol.GetUserlist(buser.GetLogin().UserName, 7);
        //分页

        int CurrentPage;
        // A posted dropdown choice wins over the query string. A missing CurrentPage gives
        // Convert.ToInt32(null) = 0, which the check below raises to 1.
        if (Request.Form["DropDownList1"] != null)
        {
            CurrentPage = Convert.ToInt32(Request.Form["DropDownList1"]); //转换页数
        }
        else
        {
            CurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
        }
        if (CurrentPage <= 0)
        {
            CurrentPage = 1;
        }
        PagedDataSource PageList = new PagedDataSource();
        PageList.DataSource = dt2.DefaultView;
        PageList.AllowPaging = true;
        PageList.PageSize = 12;



        // PagedDataSource counts pages from zero, so page 3 becomes index 2 and shows rows 25 to
        // 36.
        PageList.CurrentPageIndex = CurrentPage - 1;
        cartinfo.DataSource = PageList;
        cartinfo.DataBind();
        Allnum.Text = dt2.DefaultView.Count.ToString();  //总记录数
        int PageCount = PageList.PageCount;
        // Nextpages holds the previous page number and Downpages the following one. Both are
        // clamped below so the links stay within 1 to PageCount.
        int Nextpages = CurrentPage - 1;
        int Downpages = CurrentPage + 1;
        int Endpages = PageCount;
        // On the last page, for example PageCount 4 and CurrentPage 4, the next link points to 4
        // and is disabled.
        if (PageCount <= CurrentPage)
        {
            Downpages = PageCount;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        // On page 1 the previous link gets 0, which the <= 0 check turns back into page 1 when
        // followed.
        if (Nextpages <= 0)
        {
            Nextpages = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        // The links use the key "Currentpage" while the read uses "CurrentPage". ASP.NET query
        // string lookup ignores case, so both match.
        Toppage.Text = "<a href=?menu=contest&Currentpage=0>首页</a>";
        Nextpage.Text = "<a href=?menu=contest&Currentpage=" + Nextpages + ">上一页</a>";
        Downpage.Text = "<a href=?menu=contest&Currentpage=" + Downpages + ">下一页</a>";
        Endpage.Text = "<a href=?menu=contest&Currentpage=" + Endpages + ">尾页</a>";
        Nowpage.Text = CurrentPage.ToString();
        PageSize.Text = PageCount.ToString();
        pagess.Text = PageList.PageSize.ToString();

        // Adds one dropdown entry per page, 1 through PageCount. Posting the form sends the chosen
        // number back through the DropDownList1 check.
        for (int i = 1; i <= PageCount; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }

        #endregion


    }

    /// <summary>
    /// 获取拼团商品的图片
    /// </summary>
    public string getproimg(string proid)
    {

        int prid = DataConverter.CLng(proid);
        ZoomLa.Model.M_Product pmodel = bll.GetproductByid(prid);
        string thurl = "";
        string _mainPic = pmodel.Thumbnails;
        if (!string.IsNullOrEmpty(_mainPic))
        {
            // The whole path is lower-cased, not only the extension, so "Pic/A.JPG" matches ".jpg"
            // and is emitted as "pic/a.jpg".
            _mainPic = _mainPic.ToLower();
        }
        if (!string.IsNullOrEmpty(_mainPic))
        {
            // A path that is empty or contains none of the three extensions falls back to the
            // nopic image.
            if (_mainPic.IndexOf(".gif") > -1 || _mainPic.IndexOf(".jpg") > -1 || _mainPic.IndexOf(".png") > -1)
            {
                thurl = "<img src=" + _mainPic + " width=60 height=45>";
            }
            else
            {
                thurl = "<img src=../../UploadFiles/nopic.gif width=60 height=45>";
            }
        }
        else
        {
            thurl = "<img src=../../UploadFiles/nopic.gif width=60 height=45>";
        }
        return thurl;
    }

    /// <summary>
    /// 获取拼团商品单位
    /// </summary>
    public string getProUnit(string proid)
    {
        int prid = DataConverter.CLng(proid);
        ZoomLa.Model.M_Product pmodel = bll.GetproductByid(prid);
        return pmodel.ProUnit;
    }

    /// <summary>
    /// 获取拼团商品价格
    /// </summary>
    public string getjiage(string type, string proid)
    {
        int prid = DataConverter.CLng(proid);
        ZoomLa.Model.M_Product pmodel = bll.GetproductByid(prid);

        string jiage = "";
        // Type "1" uses ShiPrice and "2" uses LinPrice. Any other type leaves the string empty,
        // and the step below turns it into ".00".
        if (type == "1")
        {
            
            double shijia = Math.Round(pmodel.ShiPrice, 2);
            jiage=shijia.ToString();
        }
        else if (type == "2")
        {
            double shijia = Math.Round(pmodel.LinPrice, 2);
            jiage=shijia.ToString();
        }
        // ".00" is added only to whole numbers: 12 gives "12.00", while 12.5 stays "12.5".
        if (jiage.IndexOf(".") == -1)
        {
            jiage = jiage + ".00";
        }
        return jiage;
    }

    /// <summary>
    /// 根据拼团状态获取商品状态
    /// </summary>
    public string getprojia(string settle)
    {
        string jiagestr = "";
        // Only a Settle value of exactly "0" counts as in progress. Null or any other value reads
        // as ended.
        if (settle == "0")
        {
            jiagestr = "进行中";
        }
        else {
            jiagestr = "已结束";
        }
        return jiagestr;
    }

    /// <summary>
    /// 获取实际商品价格
    /// </summary>
    public string shijia(string jiage)
    {
        // Applies the same two-place rounding and ".00" padding as getjiage, but to a price passed
        // in as text.
        double abj = DataConverter.CDouble(jiage);
        double shijia = Math.Round(abj, 2);
        string jiagestr = shijia.ToString();
        if (jiagestr.IndexOf(".") == -1)
        {
            jiagestr = jiagestr + ".00";
        }
        return jiagestr;
    }

    #endregion
}
