using UnityEngine;

/// <summary>
/// Kill targets and rewards of each stage at each difficulty, set in the scene.
/// </summary>
public class MissionManager : MonoBehaviour
{
	[System.Serializable]
	public class Mission
	{
		public int mission;
		public int reward;
	}

	[System.Serializable]
	public class StageMission
	{
		public string stageName;
		public Mission easy;
		public Mission noraml;
		public Mission hard;
	}

	public StageMission[] missionManager;
}
