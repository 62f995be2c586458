using System.Collections.Generic;

[System.Serializable]
public struct CleaningGardenLevel
{
	public int numberOfLeaves;
	public int numberOfBroomable;
	public int numberOfBranches;
	public int numberOfStains;
	public int numberOfFoams;
	public int numberOfWebs;
	public int numberOfTrash;
	/// <summary>
	/// One instruction for each tool, in the order that the tools are used.
	/// </summary>
	public List<string> instructions;
}
