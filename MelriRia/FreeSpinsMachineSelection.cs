using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Lets the player pick the machine for gifted free spins: one machine button per stage the
	/// gift is good for, laid out in a row. The lobby wires the buttons like its own; closing the
	/// screen runs onMachinesViewClosed so the lobby forgets them.
	/// </summary>
	[RequireComponent(typeof(Screen))]
	public class FreeSpinsMachineSelection : MonoBehaviour
	{
		public VegasSlotsMachineButton machineButtonPrefab;
		public Transform buttonsParent;
		public float buttonSpacing = 220f;
		public tk2dUIItem closeButton;

		private List<VegasSlotsMachineButton> machineButtons = new List<VegasSlotsMachineButton>();
		private Action onMachinesViewClosed;
		private bool isClosing;

		public void Setup(List<string> stages, Action onMachinesViewClosed)
		{
			this.onMachinesViewClosed = onMachinesViewClosed;
			Transform parent = buttonsParent != null ? buttonsParent : transform;
			// Centred around the parent: three buttons sit at -spacing, 0 and +spacing.
			float firstX = -(stages.Count - 1) * buttonSpacing * 0.5f;
			for (int i = 0; i < stages.Count; i++)
			{
				VegasSlotsMachineButton button = Instantiate(machineButtonPrefab) as VegasSlotsMachineButton;
				button.transform.parent = parent;
				button.transform.localPosition = new Vector3(firstX + i * buttonSpacing, 0, 0);
				button.machineName = stages[i];
				machineButtons.Add(button);
			}
			if (closeButton != null)
			{
				closeButton.OnClick += Close;
			}
		}

		public List<VegasSlotsMachineButton> getMachineButtonsList()
		{
			return machineButtons;
		}

		public void Close()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			GetComponent<Screen>().Close(() =>
			{
				if (onMachinesViewClosed != null)
				{
					onMachinesViewClosed();
				}
			});
		}
	}
}
