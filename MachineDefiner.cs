/*
 * Maps a machine tag to an eMachineDefinition by finding which registered tag list contains it,
 * and returns DEFAULT for any tag no list contains.
 */
using System;
using System.Collections.Generic;

public static class MachineDefiner
{
    public static List<string> threeTwoOneMachines = new List<string>() { "birdsslots" };

    // Profile machine tag with a specific definition
    public static Dictionary<List<string>, eMachineDefinition> machineGroupToMachineDefinitionDictionary = new Dictionary<List<string>, eMachineDefinition>
    {
        {threeTwoOneMachines, eMachineDefinition.DEFINITION_3_2_1_SACK}
    };

    // For the given machine, get the unique definition
    public static eMachineDefinition getMachineDefinition(string machineTag)
    {
        // Keys are only scanned, never looked up by equality, so list identity is irrelevant; if a
        // tag appeared in two lists, the first pair enumerated would win.
        foreach (KeyValuePair<List<string>, eMachineDefinition> kvp in machineGroupToMachineDefinitionDictionary)
        {
            if (kvp.Key.Contains(machineTag))
            {
                return kvp.Value;
            }
        }
        return eMachineDefinition.DEFAULT;
    }
}
