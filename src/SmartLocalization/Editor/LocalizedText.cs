/*
 * Keeps a UI Text showing the LanguageManager value for localizedKey. The text is set once at
 * Start and again on every language change. The handler is removed on destroy when a manager still
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour
	{
		[SerializeField]
		public string localizedKey = "INSERT_KEY_HERE";

		Text textObject;

		// Use this for initialization
		void Start()
		{
			textObject = GetComponent<Text>();
			// Add change language delegate
			LanguageManager languageManager = LanguageManager.Instance;

			languageManager.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
			// Calling the handler once here fills in the text right away instead of waiting for a
			// language change.
			OnChangeLanguage(languageManager);
		}

		void OnDestroy()
		{
			// Removing a new delegate works because C# delegate removal matches on target and
			// method, not on the delegate instance.
			if (LanguageManager.HasInstance)
			{
				// Remove language delegate
				LanguageManager.Instance.OnChangeLanguage -= new ChangeLanguageEventHandler(OnChangeLanguage);
			}
		}

		// Example delegate for changing language
		void OnChangeLanguage(LanguageManager languageManager)
		{
			// Reads LanguageManager.Instance rather than the argument it was passed.
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
	}
}
