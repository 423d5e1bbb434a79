using UnityEngine;
using UnityEngine.UI;
using ZenraNia;

/// <summary>
/// The dock of character buttons; in the free version only the buttons unlocked through
/// PlayerPrefs can be used.
/// </summary>
public class CharacterSelectionDock : MonoBehaviour
{
	public CharacterSelectionDockSlider slider;
	public CharacterSelectionButton[] characterSelectionButtons;

	public void OnUserBoughtFullVersion()
	{
		UpdateButtonsLock();
	}

	private void UpdateButtonsLock()
	{
		bool isFullVersion = Singleton<GameManager>.instance.appDefinition.isFullVersion;
		foreach (CharacterSelectionButton characterSelectionButton in characterSelectionButtons)
		{
			// Keys are "Unlock" plus the button name, as StoreKit saves them.
			characterSelectionButton.GetComponent<Button>().interactable =
				isFullVersion || PlayerPrefs.GetInt("Unlock" + characterSelectionButton.name) == 1;
		}
	}

	void Start()
	{
		UpdateButtonsLock();
	}
}
