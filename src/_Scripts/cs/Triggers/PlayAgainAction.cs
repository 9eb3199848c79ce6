using UnityEngine;

[System.Serializable]
public class PlayAgainAction : MonoBehaviour
{
	public void Start()
	{
	}

	public void Update()
	{
	}

	public void OnMouseUp()
	{
		var _TABLE = (Behaviour_Table)GameObject.Find("Table").GetComponent(typeof(Behaviour_Table));
		var _PLAYER = (Behaviour_Player)GameObject.Find("Player").GetComponent(typeof(Behaviour_Player));

		_TABLE.ResetTable();

		_PLAYER.credits = 1000;
		_TABLE.handsRemaining = 30;

		_TABLE.Init();

		Destroy(transform.parent.gameObject);
	}
}
