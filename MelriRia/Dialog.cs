/*
 * Dialog is a two-button prefab component, and DialogManager is a singleton that allows at most
 * one open dialog per name. The manager loads the Alert or Dialog prefab, calls Construct to fill
 * the texts, then stores the dialog under its name and subscribes to onDialogClose. A button press
 * runs that button's callback, raises onDialogClose so the manager drops the name, and closes the
 * screen. The name frees up only after a button press, since that is the only place onDialogClose
 * is raised.
 */
namespace MelriRia
{
	using UnityEngine;
	using System.Collections.Generic;

	[RequireComponent(typeof(Screen))]
	public class Dialog : MonoBehaviour
	{
		public delegate void button1Press();
		public delegate void button2Press();
		public delegate void dialogClose(Dialog dialog);
		public button1Press onButton1Press;
		public button2Press onButton2Press;
		public event dialogClose onDialogClose;

		public tk2dUIItem button1;
		public tk2dUIItem button2;
		public GameObject button1TextObject;
		private ITextComponent button1Text;
		public GameObject button2TextObject;
		private ITextComponent button2Text;
		public GameObject messageTextObject;
		private ITextComponent messageText;
		/// <summary>
		/// Key the manager removes on close; set by Construct.
		/// </summary>
		public string dialogName { get; private set; }

		private Screen screen;

		void Start()
		{
			screen = GetComponent<Screen>();
			button1.OnClick += press1;
			button2.OnClick += press2;
		}

		void OnDestroy()
		{
			onDialogClose = null;
			onButton1Press = null;
			onButton2Press = null;
			button1 = null;
			button2 = null;
			button1TextObject = null;
			button2TextObject = null;
			messageTextObject = null;
		}

		/// <summary>
		/// Must be called after instantiation and before any button press; each text object must
		/// carry an ITextComponent. The message font is refreshed only when a
		/// LocalisedTextMeshProFont is present.
		/// </summary>
		public void Construct(string name, string message, string button1Text, string button2Text)
		{
			this.button1Text = (ITextComponent)button1TextObject.GetComponent(typeof(ITextComponent));
			this.button2Text = (ITextComponent)button2TextObject.GetComponent(typeof(ITextComponent));
			messageText = (ITextComponent)messageTextObject.GetComponent(typeof(ITextComponent));
			messageText.text = message;
			if (messageText.gameObject.GetComponent<LocalisedTextMeshProFont>() != null)
			{
				messageText.gameObject.GetComponent<LocalisedTextMeshProFont>().handleTextChange();
			}
			this.button1Text.text = button1Text;
			this.button2Text.text = button2Text;
			dialogName = name;
		}

		/// <summary>
		/// Order matters: the button callback first, then the close event that unregisters the
		/// name, then the screen close.
		/// </summary>
		void press1()
		{
			if (onButton1Press != null)
				onButton1Press();
			if (onDialogClose != null)
				onDialogClose(this);
			screen.Close();
		}
		void press2()
		{
			if (onButton2Press != null)
				onButton2Press();
			if (onDialogClose != null)
				onDialogClose(this);
			screen.Close();
		}
	}

	public class DialogManager
	{
		private DialogManager() { }

		public static readonly string EXIT_DIALOG_NAME = "EXIT_DIALOG";
		public static readonly string PURCHASE_ALERT = "PURCHASE_ALERT";

		private static readonly DialogManager instance = new DialogManager();

		public static DialogManager sharedManager()
		{
			return instance;
		}

		private Dictionary<string, Dialog> dialogsDictonary = new Dictionary<string, Dialog>();

		public bool isDialogDisplayed(string name)
		{
			return dialogsDictonary.ContainsKey(name);
		}

		private void addDialog(string name, Dialog dialog)
		{
			// Dictionary.Add throws on a duplicate key, which is why both display methods check
			// isDialogDisplayed first.
			dialogsDictonary.Add(name, dialog);
			dialog.onDialogClose += onDialogClose;
		}

		/// <summary>
		/// Returns null when a dialog with this name is already shown, so callers must handle null.
		/// </summary>
		public Dialog displayAlert(string name, string message, string button1Text, string resourceTag)
		{
			if (isDialogDisplayed(name))
			{
				LogManager.sharedManager.LogWarnning("only one Dialog by the same name can be displayed");
				return null;
			}

			var dialogPrefab = ResourceManager.sharedManager.LoadPrefab("Alert", resourceTag);
			var dialogInstance = MonoBehaviour.Instantiate(dialogPrefab) as GameObject;
			var dialog = dialogInstance.GetComponent<Dialog>();
			dialog.Construct(name, message, button1Text, button1Text);
			addDialog(name, dialog);
			return dialog;
		}

		public Dialog displayDialog(string name, string message, string button1Text, string button2Text, string resourceTag, bool shouldDisableTopScreen = false)
		{
			if (isDialogDisplayed(name))
			{
				LogManager.sharedManager.LogWarnning("only one Dialog by the same name can be displayed");
				return null;
			}
			
			var dialogPrefab = ResourceManager.sharedManager.LoadPrefab("Dialog", resourceTag);
			var dialogInstance = MonoBehaviour.Instantiate(dialogPrefab) as GameObject;
			// When requested, the new dialog's Screen is marked as not being the top screen.
			if (shouldDisableTopScreen)
			{
				dialogInstance.GetComponent<Screen>().isTopScreen = false;
			}
			var dialog = dialogInstance.GetComponent<Dialog>();
			dialog.Construct(name, message, button1Text, button2Text);
			addDialog(name, dialog);
			return dialog;
		}

		/// <summary>
		/// Unsubscribes, then frees the name so a dialog with the same name can be displayed again.
		/// </summary>
		private void onDialogClose(Dialog dialog)
		{
			dialog.onDialogClose -= onDialogClose;
			dialogsDictonary.Remove(dialog.dialogName);
		}
	}
}
