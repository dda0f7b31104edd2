using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using MelriRia;
using UnityEngine;

/// <summary>
/// The reel strips of machines that have no constant reel class of their own: they come from the
/// constantReels of the machine's MachineSettings.xml. The tag of a machine gives its DEFAULT
/// strips, the tag with "_scatter" its FREESPINS strips (or the default ones when it has none), and
/// a CUSTOM set is found by its name once its machine's strips were read.
/// </summary>
public partial class ConstantReelsDefinitions
{
	private const string SCATTER_SUFFIX = "_scatter";
	private const string SETTINGS_ASSET_NAME = "MachineSettings";

	private static Dictionary<string, string[][]> s_ReelsByTag = new Dictionary<string, string[][]>();

	/// <summary>
	/// The strips for the tag (outer index the reel, inner the stop), or null when no machine
	/// defines them.
	/// </summary>
	public static string[][] getConstantReelsDefinitions(string reelsTag)
	{
		if (reelsTag == null)
		{
			return null;
		}
		string[][] reels;
		if (!s_ReelsByTag.TryGetValue(reelsTag, out reels))
		{
			string machineTag = reelsTag.EndsWith(SCATTER_SUFFIX) ? reelsTag.Substring(0, reelsTag.Length - SCATTER_SUFFIX.Length) : reelsTag;
			loadMachineReels(machineTag);
			s_ReelsByTag.TryGetValue(reelsTag, out reels);
		}
		return reels;
	}

	private static void loadMachineReels(string machineTag)
	{
		TextAsset settingsAsset = Resources.Load<TextAsset>(machineTag + "/" + SETTINGS_ASSET_NAME);
		if (settingsAsset == null)
		{
			return;
		}
		XmlSerializer serializer = new XmlSerializer(typeof(MachineSettingsData));
		MachineSettingsData data = (MachineSettingsData)serializer.Deserialize(new StringReader(settingsAsset.text));
		string[][] defaultReels = null;
		string[][] freeSpinsReels = null;
		foreach (ConstantReelsDefiniton definition in data.constantReels)
		{
			string[][] reels = SerializedConstantReels.BuildReelsArray(definition);
			switch (definition.type)
			{
				case ConstantReelsDefiniton.ConstantReelsDefinitonType.DEFAULT:
					defaultReels = reels;
					break;
				case ConstantReelsDefiniton.ConstantReelsDefinitonType.FREESPINS:
					freeSpinsReels = reels;
					break;
				case ConstantReelsDefiniton.ConstantReelsDefinitonType.CUSTOM:
					s_ReelsByTag[definition.name] = reels;
					break;
			}
		}
		if (defaultReels != null)
		{
			s_ReelsByTag[machineTag] = defaultReels;
		}
		if (freeSpinsReels != null || defaultReels != null)
		{
			s_ReelsByTag[machineTag + SCATTER_SUFFIX] = freeSpinsReels != null ? freeSpinsReels : defaultReels;
		}
	}
}
