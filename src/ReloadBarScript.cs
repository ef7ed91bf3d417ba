/*
 * Shows a reload bar that drains from full to empty while isActive is set. ActivateBar shows the
 * bar, fills it and stores the reload duration. Update then adds frame time to reloadTimer and
 * sets progress to the remaining fraction. DeactivateBar hides the bar and is the only place where
 * reloadTimer is set back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReloadBarScript : MonoBehaviour {
    public static ReloadBarScript Instance;

    [SerializeField]
    private _2dxFX_EnergyBar reloadBar;
    [SerializeField] 
    private GameObject reloadText;
    [SerializeField]
    private GameObject bar;

    private bool isActive;

    private float reloadTime;
    private float reloadTimer;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        if (isActive)
        {
            reloadTimer += Time.deltaTime;
            // For example, with a reloadTime of 2, progress reaches 0.75 after 0.5 s and 0 at 2 s.
            // If the bar is not deactivated, progress keeps going below 0.
            reloadBar.BarProgress = (reloadTime - reloadTimer) / reloadTime;
        }
    }

    /// <summary>
    /// reloadTimer is not reset here, so DeactivateBar must run between reloads or the next bar
    /// starts partly drained.
    /// </summary>
    public void ActivateBar(float reloadTime)
    {
        reloadText.SetActive(true);
        
        // Only Russian gets replacement text. Every other language keeps the text already set on
        // the object.
        if (Application.systemLanguage == SystemLanguage.Russian)
            reloadText.GetComponent<Text>().text = "ЗАРЯЖАЮ";
        
        bar.SetActive(true);
        reloadBar.BarProgress = 1;
        this.reloadTime = reloadTime;
        isActive = true;
    }

    public void DeactivateBar()
    {
        isActive = false;
        reloadTimer = 0;
        reloadText.SetActive(false);
        bar.SetActive(false);
    }
}
