using UnityEngine;
using UnityEngine.UI;

public class ClipAndAmmoText : MonoBehaviour
{
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Text on this GameObject, or every Update throws.
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // ActiveGun.Instance must be set before the first Update.
        if (ActiveGun.Instance.GetGunName() == GunType.Magnum)
        {
            text.text = ActiveGun.Instance.GetCurrentClip().ToString();
        }
        else
        {
            text.text =  ActiveGun.Instance.GetCurrentClip().ToString();
        }
    }
}
