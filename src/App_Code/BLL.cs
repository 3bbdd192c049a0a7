/*
 * Business classes that read and change SQLite tables through SqlHelper with parameterized
 * statements. GetLogin checks the UserState cookie's name and password against ZL_User on every
 * call, and CheckIsLogin builds on it to send anonymous requests to the login page. Order methods
 * return raw DataTable rows, while the product lookup copies one row into an M_Product.
 */
using System.Data;
using System.Web;
using Mono.Data.Sqlite;
using ZoomLa.Common;
using ZoomLa.Model;
using ZoomLa.SQLDAL;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 用户
    /// </summary>
    public class B_User
    {
        /// <summary>
        /// 按 Cookie UserState 的用户名与密码取登录用户，未登录为 null
        /// </summary>
        public M_UserInfo GetLogin()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["UserState"];
            if (cookie == null)
            {
                return null;
            }
            // Both cookie sub-keys must match the same ZL_User row; a missing cookie returns null
            // before any query runs.
            DataTable dt = SqlHelper.ExecuteTable("SELECT UserName FROM ZL_User WHERE UserName=@Name AND UserPwd=@Pwd",
                new SqliteParameter("@Name", cookie["UserName"]), new SqliteParameter("@Pwd", cookie["UserPwd"]));
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            M_UserInfo info = new M_UserInfo();
            // Only the first matching row is read, and only UserName is filled, so the returned
            // object carries no other user data.
            info.UserName = dt.Rows[0]["UserName"].ToString();
            return info;
        }

        /// <summary>
        /// 未登录则转到登录页
        /// </summary>
        public void CheckIsLogin()
        {
            if (GetLogin() == null)
            {
                // The one-argument Redirect ends the current response, so the caller's code after
                // a failed check does not run.
                HttpContext.Current.Response.Redirect("~/User/Login.aspx");
            }
        }
    }

    /// <summary>
    /// 用户订单
    /// </summary>
    public class B_UserOrderList
    {
        /// <summary>
        /// 按 ID 取订单
        /// </summary>
        public DataTable GetOrderListByUid(int id)
        {
            // This filters on the row ID, not on a user; an unknown ID gives an empty table rather
            // than null.
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_UserOrderList WHERE ID=@ID", new SqliteParameter("@ID", id));
        }

        /// <summary>
        /// 按 ID 删除订单
        /// </summary>
        public bool DeleteByID(int id)
        {
            // The result is true only when at least one row was deleted, so an unknown ID gives
            // false.
            return SqlHelper.ExecuteNonQuery("DELETE FROM ZL_UserOrderList WHERE ID=@ID", new SqliteParameter("@ID", id)) > 0;
        }

        /// <summary>
        /// 用户某类型的订单，新的在前
        /// </summary>
        public DataTable GetUserlist(string userName, int orderType)
        {
            // Name and type must both match exactly; the table is empty when the user has no
            // orders of that type.
            return SqlHelper.ExecuteTable("SELECT * FROM ZL_UserOrderList WHERE UserName=@Name AND OrderType=@Type ORDER BY ID DESC",
                new SqliteParameter("@Name", userName), new SqliteParameter("@Type", orderType));
        }
    }

    /// <summary>
    /// 商品
    /// </summary>
    public class B_Product
    {
        /// <summary>
        /// 按 ID 取商品，没有时为空商品
        /// </summary>
        public M_Product GetproductByid(int id)
        {
            // The model is created before the query, so a missing ID still returns an object with
            // null strings and 0 prices.
            M_Product model = new M_Product();
            DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_Commodities WHERE ID=@ID", new SqliteParameter("@ID", id));
            if (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                model.Thumbnails = dr["Thumbnails"].ToString();
                model.ProUnit = dr["ProUnit"].ToString();
                // Prices go through text and CDouble, so a DBNull column becomes an empty string
                // and then 0 instead of throwing.
                model.ShiPrice = DataConverter.CDouble(dr["ShiPrice"].ToString());
                model.LinPrice = DataConverter.CDouble(dr["LinPrice"].ToString());
            }
            return model;
        }
    }

    /// <summary>
    /// 购物车
    /// </summary>
    public class B_CartPro
    {
    }
}
