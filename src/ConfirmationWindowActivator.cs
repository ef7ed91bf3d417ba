/*
 * Shows the confirmation window object assigned in the inspector and plays the click sound. Other
 * scripts reach it through a static Instance set in Awake.
 */
using UnityEngine;

public class ConfirmationWindowActivator : MonoBehaviour
{
    public static ConfirmationWindowActivator Instance;

    [SerializeField]
    private GameObject confirmationWindow;

    void Awake()
    {
        Instance = this;
    }

    public void ActivateWindow()
    {
        confirmationWindow.SetActive(true);

        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
    }
}
