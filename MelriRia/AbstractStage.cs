/*
 * Base MonoBehaviour for IStage implementations: open, close and the other setters do nothing by
 * default, while setPlayer and getStageName throw NotImplementedException until a subclass
 * overrides them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using MelriRia;

namespace MelriRia
{
	public abstract class AbstractStage : MonoBehaviour, IStage
	{
		protected IStageData stageData;

		public virtual void open(System.Action onCompletion)
		{
		}

		public virtual void close(System.Action onCompletion)
		{
		}
		
		public virtual void setStageTransitionButtonsEnabledStatus(bool isEnabled)
		{
		}

		public virtual void setPlayer(Player player)
		{
			throw new NotImplementedException();
		}

		public virtual string getStageName()
		{
			throw new NotImplementedException();
		}

		public virtual void setOpenTriggerType(StageOpenTriggerType openTriggerType)
		{

		}

		public virtual void setStageData(IStageData data)
		{
			// getStageData returns exactly this reference, so whatever setStageData stored,
			// including null, comes back unchanged.
			stageData = data;
		}

		public virtual IStageData getStageData()
		{
			return stageData;
		}

		public virtual bool OnBackButtonPress()
		{
			return false;
		}

	}
}
