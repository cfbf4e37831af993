using UnityEngine;

/// <summary>
/// Slots of ScrollController.icon_tex. The ranking icons come first, since the rank is used as the
/// icon index.
/// </summary>
public class iconPrefab
{
	public enum ICON
	{
		RANKING_1,
		RANKING_2,
		RANKING_3,
		RANKING_ETC,
		VOICE_A,
		VOICE_B,
		VOICE_C,
		VOICE_OFF,
		PRIZE_ON,
		PRIZE_OFF,
		PICTURE,
		DRESS,
		ACCESSORY,
		HAIR,
		AWARD,
	}
}
