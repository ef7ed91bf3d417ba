/*
 * Shows or hides a level's number and title labels, and tracks whether they are visible for
 * IsActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartingText : MonoBehaviour {
	public static StartingText Instance;
	
	[SerializeField]
	private Text levelNumber;
	[SerializeField]
	private Text levelName;

	private bool isActive;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// number is zero-based and shown plus one, so 0 displays "LEVEL 1". The title comes from
	/// GameManager.level, not from number, so the two only match when callers pass that same level.
	/// </summary>
	public void ShowText(int number)
	{
		levelNumber.enabled = true;
		levelName.enabled = true;
		
		levelNumber.text = "LEVEL " + (number + 1);
		levelName.text = LevelsNameHolder.Instance.GetLevelName();
		isActive = true;

	}

	public void HideText()
	{
		levelNumber.enabled = false;
		levelName.enabled = false;
		isActive = false;
	}

	public bool IsActive()
	{
		return isActive;
	}
}
