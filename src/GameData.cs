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

    public GameData()
    {
    }

    private void Start()
    {
        coinRotationSpeed = 5;
        coinPoolNo = 0;
        blockCount = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (this.CID == 0x2713)
            {
                rateItURL = "https://play.google.com/store/apps/details?id=com.example.ninjarunner";
                moreGamesURL = "https://play.google.com/store/apps/developer?id=Example+Studio";
            }
            if (this.CID == 0x2714)
            {
                rateItURL = "http://www.portal.example/wap/index.aspx?Cid=" + this.CID + "&Appid=" + this.PID + string.Empty;
                moreGamesURL = "http://www.portal.example/wap/index.aspx?Cid=" + this.CID + string.Empty;
            }
            if (this.CID == 0x2715)
            {
                rateItURL = "http://www.portal.example/wap/index.aspx?Cid=" + this.CID + "&Appid=" + this.PID + string.Empty;
                moreGamesURL = "http://www.portal.example/wap/index.aspx?Cid=" + this.CID + string.Empty;
            }
        }
    }
}
