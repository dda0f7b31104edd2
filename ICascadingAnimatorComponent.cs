using System;
using MelriRia;

/// <summary>
/// Animates a cascading machine's grid: all symbols falling in on a fresh spin, and the cleared
/// symbols collapsing and new ones dropping in on a cascade step.
/// </summary>
public interface ICascadingAnimatorComponent
{
	/// <summary>Multiplies the cascade's delays and durations (0.5 plays it at double speed).</summary>
	float setDelayFactor { set; }
	void setResourceRequestTag(string resourceRequestTag);
	void CascadeAllSymbols(ReelSystem reelSystem, MachineSettings machineSettings, ISpinResult spinResult, Action<Symbol> onSymbolStopped, Action OnComplete);
	void CascadeCollapsingSymbols(ReelSystem reelSystem, MachineSettings machineSettings, ISpinResult previouspSpinResult, ISpinResult nextSpinResult, Action<Symbol> onSymbolStopped, Action OnComplete);
}
