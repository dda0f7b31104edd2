using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Explains the machine's symbol side bar; its close button closes it.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class SymbolSideBarInstructionScreen : MonoBehaviour
	{
		public tk2dUIItem closeButton;

		void Start()
		{
			closeButton.OnClick += onCloseClick;
		}

		void onCloseClick()
		{
			closeButton.OnClick -= onCloseClick;
			GetComponent<Screen>().Close();
		}
	}
}
