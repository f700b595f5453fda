using UnityEngine;

[System.Serializable]
public class LevelListPower
{
	/// <summary>
	/// name is display text only; the numeric fields drive values.
	/// </summary>
	public string name;// display what will the power be afetr below defined level.
	public int minlevelNumber;
	public int MaxlevelNumber;
	public int priceIncreseby;
	public float powerIncreseBy;
	
	}
