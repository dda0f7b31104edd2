/*
 * Reel hooks for the select-const-reel feature. When a reel stops, it tells the scene's animation
 * controller to destroy wild symbols. On Reset it tells the same controller to reset its
 * animations. For each result symbol carrying SELECT_CONST_REEL data, it stores the on-screen
 * Symbol on that data so the view object can be reached from it. Every other hook does nothing or
 * returns a fixed answer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelriRia {
	public class ReelSelectConstReelByItemSideExperience : ISideExperienceOnReel {
		private string resourceRequestTag = string.Empty;
        private MachineSettings machineSettings;

        public ReelSelectConstReelByItemSideExperience(string resourceRequestTag, MachineSettings machineSettings) {
			this.resourceRequestTag = resourceRequestTag;
            this.machineSettings = machineSettings;
        }
		
		public void OnReelMovementStop(int reelIndex)
        {
            // FindObjectOfType searches the scene on each call rather than caching a reference, so
            // a missing controller is simply skipped.
            var animationController = UnityEngine.Object.FindObjectOfType<SelectConstReelByItemSideExperienceAnimationController>();
            if (animationController != null)
            {
                animationController.destroyWildSymbols();
            }
        }
		
		public void setCascadeSymbol(Symbol animationSymbol, 
		                             ResultSymbolData resultSymbolData, 
		                             List<string> symbolSpriteNames, 
		                             MachineSettings machineSettings) {}
		
		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData) {
			foreach (ISideExperienceSymbolData side_experience_data in symbolData.sideExperiences) {
				if (side_experience_data.type == SideExperienceDataType.SELECT_CONST_REEL) {
					// The SELECT_CONST_REEL tag is what the cast relies on to mean the entry is a
					// SelectConstReelByItemSideExperienceSymbolData.
					SelectConstReelByItemSideExperienceSymbolData current_experience_symbol_data = side_experience_data as SelectConstReelByItemSideExperienceSymbolData;
					current_experience_symbol_data.symbol = symbol;
				}
			}
		}
		
		public void Reset() {
            var animationController = UnityEngine.Object.FindObjectOfType<SelectConstReelByItemSideExperienceAnimationController>();
            if (animationController != null)
            {
                animationController.resetAnimations();
            }
        }
		
		/// <summary>
		/// Every reel animates, whatever the previous and current results are.
		/// </summary>
		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult,
		                              int reelIndex) {
			return true;
		}
		
		public void modifyReelBeforeAnimation(int reelIndex, ISpinResult previousSpinResult, ISpinResult currentSpinResult) {}
		
		public void HandleStripList(List<Symbol> stripList) {
		}
		
		/// <summary>
		/// Reel definitions are never rebuilt for this feature.
		/// </summary>
		public bool shouldRecalculateReelDefinitions(int reelIndex) {
			return false;
		}
	}
}
