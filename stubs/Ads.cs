// Stand-in for the ad service's prefab, not the real service: it answers ShowAds and shows nothing.
// Loading instantiates it and sends ShowAds; the count is only there to be read.
using UnityEngine;

public class AdService : MonoBehaviour
{
    public static int requests;

    void ShowAds(GameObject caller)
    {
        requests++;
    }
}
