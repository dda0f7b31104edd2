/*
 * Produces a columns-by-rows grid of symbol names by drawing a weighted stop on each reel strip
 * and reading consecutive symbols, wrapping around the end of the strip. Strips come from the
 * IConstantReel created from settings, or from the static ConstantReelsDefinitions when that
 * object is null. Before each draw, cells equal to VARIABLE are overwritten with a weighted pick,
 * which can differ per reel and can be kept across free spins. Whenever reelArray is replaced,
 * setWeightArrayUniform rebuilds reelWeights as all ones, so every stop is equally likely.
 */
using System;
using System.Collections.Generic;
using MelriRia;

public class SymbolsGeneratorConstReel : ISymbolsGenerator
{

	/// <summary>
	/// Appended to machineTag to look up the static free-spin strips.
	/// </summary>
	private const string reelScatterSuffix = "_scatter";
	private bool isFreeSpin = false;
	private IConstantReel constantReel;
	private List<IConstantReelWeightsModifier> reelWeightsModifiers = new List<IConstantReelWeightsModifier>();

	/// <summary>
	/// Null means the default set. In free spins, a non-null tag is used instead of the scatter
	/// set.
	/// </summary>
	private string currentReelsTag = null;
	
	public string [][] reelArray;
	public int[][] reelWeights;
	private string machineTag;
	/// <summary>
	/// Holds the free-spin variable pick across spins; any non-free-spin generate clears it.
	/// </summary>
	private string variableForFreeSpins = null;

	public SymbolsGeneratorConstReel (MachineSettings settings)
	{
		constantReel = ConstantReelGenerator.Create (settings);
		machineTag = settings.MACHINE_TAG;
		machineTag = machineTag;
		resetReelToOriginalReel ();
		setWeightArrayUniform ();
	}

	public void setIsFreeSpin(bool isFreeSpin)
	{
		this.isFreeSpin = isFreeSpin;
		// If neither source is available, reelArray and its weights stay unchanged.
		if (ConstantReelsDefinitions.hasFreeSpinsReel (machineTag) || constantReel!=null){
			if (isFreeSpin) {
				if (constantReel == null) {
					reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions (machineTag + reelScatterSuffix);
				} else {
					if (currentReelsTag == null) {
						reelArray = constantReel.getScatterConstantReelsDefinitions ();
					} else {
						reelArray = constantReel.getConstantReelsDefinitions (currentReelsTag);
					}
				}
			} else {
				if (constantReel == null) 
					reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions (machineTag);
				else
					reelArray = constantReel.getConstantReelsDefinitions (currentReelsTag);
			}
			// Weights must be resized to match the new strip lengths.
			setWeightArrayUniform ();
		}
	}

	public void addReelWeightModifier(IConstantReelWeightsModifier reelWeightModifier){
		// A modifier that is already registered is ignored; modifiers run in the order they were
		// added.
		if (reelWeightsModifiers.Contains(reelWeightModifier) == false)
			reelWeightsModifiers.Add(reelWeightModifier);
	}
	
	public string [][] generate(int columns, int rows, List<OddsData> oddsList)
	{
		// Substitution writes into reelArray itself before any stops are drawn.
		assignVariableSymbols (reelArray, machineTag, isFreeSpin);
		
		string[][] generatedReels = new string[columns][];
		
		int stopPosition = 0;
		
		for (int i = 0; i < columns; i++)
		{
			generatedReels[i] = new string[rows];
			stopPosition = getReelPositionAccordingToWeight(i);
			
			for (int j = rows-1; j >= 0; j--)
			{
				if (j+stopPosition < reelArray[i].Length)
				{
					generatedReels[i][j] = reelArray[i][j+stopPosition];
				}
				else
				{
					// Here the code reads index j+stop-length. For example, with length 10, stop 8
					// and 3 rows, the rows read indices 8, 9 and 0. This wraps only once, so rows
					// must not exceed the strip length.
					generatedReels[i][j] = reelArray[i][j-1-(reelArray[i].Length - stopPosition-1)];
				}
			}
		}
		// Whether the strips reset after a spin is set per machine.
		if (ConstantReelsDefinitions.ShouldResetReelAfterSpin (machineTag)) {
			resetReelToOriginalReel();
		}
		
		return generatedReels;
	}
	
	
	
	private string getSymbolForVariable(string machineTag, int[] reelVariablesWeights){
		
		String[] reelItems = ConstantReelsDefinitions.getReelItems(machineTag);
		if (reelItems == null)
			return null;
		if (reelVariablesWeights == null)
			return null;
		int totalWeight = 0;
		int i;
		
		for (i = 0; i < reelVariablesWeights.Length; i++)
		{
			totalWeight += reelVariablesWeights[i];
		}
		
		// Unity's integer Range excludes its maximum, so this draws from 1 to totalWeight. With
		// weights {2,1}, draws 1 and 2 pick item 0 and draw 3 picks item 1. If all weights are
		// zero, the draw is 1, nothing is subtracted, and the method falls through to item 0.
		int randomNumber = UnityEngine.Random.Range(1, totalWeight + 1);
		
		for (i = 0; i < reelVariablesWeights.Length; i++)
		{
			randomNumber -= reelVariablesWeights[i];
			
			if (randomNumber <= 0)
			{
				return reelItems[i];
			}
		}
		return reelItems[0];
	}
	
	private void assignVariableSymbols(string [][] reelArray, string machineTag, bool isFreeSpin)
	{
		int [] reelVariablesWeights = ConstantReelsDefinitions.getReelWeights(machineTag, isFreeSpin);
		foreach (IConstantReelWeightsModifier modifier in reelWeightsModifiers) {
			// The array is passed to each modifier, so changes a modifier makes to its elements
			// reach the picks below.
			modifier.modifyVariableReelWeights(reelVariablesWeights);
		}
		
		string selectedSymbol = null;
		// The first pick of a free-spin run is reused for every later free spin.
		if (isFreeSpin && ConstantReelsDefinitions.machineHasConstantVariableInFreeSpins (machineTag)) {
			if (variableForFreeSpins == null) {
				variableForFreeSpins = getSymbolForVariable (machineTag, reelVariablesWeights);
			}
			selectedSymbol = variableForFreeSpins;
		} else {
			variableForFreeSpins = null;
			selectedSymbol = getSymbolForVariable (machineTag, reelVariablesWeights);
		}
		
		
		List<string> variableSymbols = ConstantReelsDefinitions.getVariableWeightStrings (machineTag);
		Dictionary<int, string> perReelSymbols = new Dictionary<int, string>();
		
		if (selectedSymbol == null)
			return;
		
		// Outside free spins, if the pick names a variable-weight group, each reel with its own
		// weights gets a separate pick. Other reels fall back to selectedSymbol.
		if (!isFreeSpin && variableSymbols != null && variableSymbols.Contains(selectedSymbol)) {
			for (int i=0; i<reelArray.Length; i++) {
				int[] perReelWeights = ConstantReelsDefinitions.getReelWeightsForVariable (machineTag, selectedSymbol, i);
				if (perReelWeights != null) {
					perReelSymbols [i] = getSymbolForVariable (machineTag, perReelWeights);
				}
			}
		}
		
		for (int reel=0; reel<reelArray.Length; reel++) {
			for(int sym=0; sym<reelArray[reel].Length; sym++) {
				if (reelArray [reel] [sym].Equals (ConstantReelsDefinitions.VARIABLE)) {
					if (perReelSymbols.Count > 0 && perReelSymbols.ContainsKey (reel)) {
						reelArray[reel][sym] = perReelSymbols[reel];
					} else {
						reelArray[reel][sym] = selectedSymbol;
					}
				}
			}
		}
	}
	
	
	
	private int getReelPositionAccordingToWeight(int reelNumber)
	{
		int totalWeight = 0;
		int i;
		
		for (i = 0; i < reelWeights[reelNumber].Length; i++)
		{
			totalWeight += reelWeights[reelNumber][i];
		}
		
		// This is the same weighted draw as in getSymbolForVariable. With uniform weights, a draw
		// of r returns stop r-1. A total of zero yields stop 0.
		int randomNumber = UnityEngine.Random.Range(1, totalWeight + 1);
		
		for(i = 0; i < reelWeights[reelNumber].Length; i++)
		{
			randomNumber -= reelWeights[reelNumber][i];
			
			if (randomNumber <= 0)
				return i;
		}
		return 0;
	}
	
	public void setWeightArrayUniform()
	{
		reelWeights = new int[reelArray.Length][];
		for (int i = 0; i < reelArray.Length; i++)
		{
			reelWeights[i] = new int[reelArray[i].Length];
			for (int j = 0; j < reelArray[i].Length; j++)
			{
				reelWeights[i][j] = 1;
			}
		}
	}

	/// <summary>
	/// With the provider, the tag is remembered so that later setIsFreeSpin calls keep using this
	/// set.
	/// </summary>
	public void SetConstantReelsDefinitionsByTag(string tag) {
		if (constantReel == null) {
			reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions (tag);
		} else {
			currentReelsTag = tag;
			reelArray = constantReel.getConstantReelsDefinitions (tag);
		}
		setWeightArrayUniform ();
	}

	public void resetReelToOriginalReel ()
	{
		// This clears any chosen tag and returns to the default set. On the static path,
		// machineTag is the lookup key.
		if (constantReel != null) {
			currentReelsTag = null;
			reelArray = constantReel.getConstantReelsDefinitions (null);
			setWeightArrayUniform ();
		} else {
			SetConstantReelsDefinitionsByTag(machineTag);
		}
	}
}
