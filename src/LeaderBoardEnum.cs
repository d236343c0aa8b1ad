/*
 * Enumerates leaderboards in blocks of four per area name, Prison 0 to 3 through Lobby 20 to 23,
 * then e_24_.
 */
using UnityEngine;

public enum LeaderBoardEnum
{
	e_0_Prison__,
		e_1_Prison__,
		e_2_Prison__,
		e_3_Prison__,
		e_4_Armory__,
		e_5_Armory__,
		e_6_Armory__,
		e_7_Armory__,
		e_8_Dining__,
		e_9_Dining__,
		e_10_Dining__,
		e_11_Dining__,
		e_12_Treasure__,
		e_13_Treasure__,
		e_14_Treasure__,
		e_15_Treasure__,
		e_16_Hall__,
		e_17_Hall__,
		e_18_Hall__,
		e_19_Hall__,
		e_20_Lobby__,
		e_21_Lobby__,
		e_22_Lobby__,
		e_23_Lobby__,
		e_24_,
		/// <summary>
		/// e_max takes the value 25, the count of entries before it.
		/// </summary>
		e_max,
};
