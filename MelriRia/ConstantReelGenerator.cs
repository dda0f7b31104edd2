/*
 * Picks a machine's constant reel from its settings: serialized reels first, otherwise a
 * tag-to-type lookup.
 */
using System.Collections.Generic;
using System;

namespace MelriRia
{
    public class ConstantReelGenerator 
    {
        // Maps a machine tag to the constant reel type used by that machine
        public static Dictionary<string,Type> machineDict = new Dictionary<string,Type>{ 
													{ "africanrhinopandavegasslots" , typeof(AfricanRhinoConstantReel) },
													{ "romancingthenileslots" , typeof(RomancingTheNileSlots) },
        };

		public static IConstantReel Create(MachineSettings settings)
		{
			// The serialized flag wins even for tags listed in the table.
			if (settings.data.serializedConstantReels) {
				return new SerializedConstantReels(settings);
			}

			if (machineDict.ContainsKey(settings.MACHINE_TAG)) {
				// Activator needs each mapped type to have a public parameterless constructor.
				return (IConstantReel)Activator.CreateInstance(machineDict[settings.MACHINE_TAG]);
			} else {
				// Unlisted tags yield null rather than an error.
				return null;
			}
		}
    }
}
