/// <summary>
/// Price, type and event tag of a store product.
/// </summary>
public struct InappData
{
    public string strPrice;
    public string strType;
    public string strCustomEventTag;
    public float price;
}
