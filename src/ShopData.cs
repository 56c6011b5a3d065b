/// <summary>
/// 商店条目: count 是购买得到的提示数
/// </summary>
public class ShopData
{
    public int id;
    public int price;
    public int count;
    public string productID;
}
