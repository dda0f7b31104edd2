/// <summary>
/// Special game rules a machine tag may be profiled with (MachineDefiner); DEFAULT is a plain machine.
/// </summary>
public enum eMachineDefinition
{
	DEFAULT,
	/// <summary>A "3-2-1" machine whose flying sacks follow its own rules.</summary>
	DEFINITION_3_2_1_SACK,
}
