/*
 * On mouse release, restarts play with a reset table, 1000 credits and 30 hands, then destroys its
 * parent object, which removes this object too.
 */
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
		var table = (Behaviour_Table)GameObject.Find("Table").GetComponent(typeof(Behaviour_Table));
		var player = (Behaviour_Player)GameObject.Find("Player").GetComponent(typeof(Behaviour_Player));

		table.ResetTable();

		player.credits = 1000;
		table.handsRemaining = 30;

		table.Init();

		Destroy(transform.parent.gameObject);
	}
}
