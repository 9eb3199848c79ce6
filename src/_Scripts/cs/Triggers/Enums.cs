using UnityEngine;

/*=============================================================================
#HELPER CLASSES
#=============================================================================*/

/// Enum listing out the likely states of a button
[System.Serializable]
public enum ButtonState
{
	UP,
	RELEASED,
	PRESSED,
	ENTERED,
	OVER,
	EXITED,
	OUTSIDE
}


/*=============================================================================
#Social
#=============================================================================*/

//Use this in social as the id of each achievement
[System.Serializable]
public enum achieve_hash
{
	ROYAL_FLUSH,
	STRAIGHT_FLUSH,
	FIVE_OF_KIND,
	FOUR_OF_KIND,
	FULL_HOUSE,
	FLUSH,
	STRAIGHT,
	THREE_OF_KIND,
	TWO_PAIR,
	PAIR,
	NO_PAIR,
	DEAD_MAN,
	NO_FLUSH,
	BLIND_LUCK
}

//Use this in social as the id of each leaderboard
[System.Serializable]
public enum level_hash
{
	FREEPLAY_EASY,
	FREEPLAY_MEDIUM,
	FREEPLAY_HARD
}
