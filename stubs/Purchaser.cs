/* Stand-in for the app store: nothing can be bought, so the remove-ads purchase is never made. */
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public bool IsBoughtRemoveAds()
    {
        return false;
    }
}
