/*
 * Opens the game's store page in the platform store app when this button handler runs; on
 * platforms other than Android and iPhone it does nothing.
 */
using UnityEngine;

public class DownloadButtonScript : MonoBehaviour
{

    public void DownloadHedgehog()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=com.zenvenor.revenir");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/ru/app/hedgehogs-commandos/id1364732599");
        }
    }

}
