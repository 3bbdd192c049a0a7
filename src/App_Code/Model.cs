/*
 * Plain data holders filled by the business classes: a user with only a name, and a product's
 * image, unit and two prices.
 */
namespace ZoomLa.Model
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class M_UserInfo
    {
        public string UserName { get; set; }
    }

    /// <summary>
    /// 商品信息
    /// </summary>
    public class M_Product
    {
        public string Thumbnails { get; set; }
        public string ProUnit { get; set; }
        public double ShiPrice { get; set; }
        public double LinPrice { get; set; }
    }
}
