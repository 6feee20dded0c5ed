/*
 * Builds a PlayerData record from the game manager's soul total, as text, and its monster level,
 * then serializes it with JsonUtility.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
	private GameManager gm;
	private string save_string;

	private void Awake()
	{
		this.gm = GameManager.instance;
	}

	public void SaveData()
	{

		PlayerData dataClass = new PlayerData();
		dataClass.soul = this.gm.soul + string.Empty;
		dataClass.stage = this.gm.sm.monster_lv;
		string text = JsonUtility.ToJson(dataClass);
	}

	public void LoadData()
	{

	}
}
