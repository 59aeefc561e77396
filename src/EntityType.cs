/// <summary>
/// The kinds of pooled objects; PoolCtrl holds one prefab for each, in this order.
/// </summary>
public enum EntityType
{
    Digit
}
