/*
 * Holds static settings that other scripts share, set in this component's Start. They include the
 * coin spin per frame read by CoinScript, counters reset to zero, and, on Android only, two link
 * strings chosen by CID.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static int blockCount;
    public int CID;
    public static int coinPoolNo;
    public static int coinRotationSpeed;
    public static float woodBarrelExpolsionRadius;
    public static float woodBarrelExplosionForce;
    public int PID;
    public static string rateItURL;
    public static string moreGamesURL;

    private void Start()
    {
        coinRotationSpeed = 5;
        coinPoolNo = 0;
        blockCount = 0;
        // On other platforms, or when CID matches none of the three checks, the link strings keep
        // their previous value, which is null unless assigned elsewhere.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (CID == 10003)
            {
                rateItURL = "https://play.google.com/store/apps/details?id=com.example.ninjarunner";
                moreGamesURL = "https://play.google.com/store/apps/developer?id=Example+Studio";
            }
            // These two CID values build the same query form from CID; the rating link also
            // includes PID.
            if (CID == 10004)
            {
                rateItURL = "http://www.portal.example/wap/index.aspx?Cid=" + CID + "&Appid=" + PID;
                moreGamesURL = "http://www.portal.example/wap/index.aspx?Cid=" + CID;
            }
            if (CID == 10005)
            {
                rateItURL = "http://www.portal.example/wap/index.aspx?Cid=" + CID + "&Appid=" + PID;
                moreGamesURL = "http://www.portal.example/wap/index.aspx?Cid=" + CID;
            }
        }
    }
}
