/*
 * Enumerates the achievements with implicit values 0 to 28, so each e_N prefix matches the
 * member's own integer value.
 */
using UnityEngine;

public enum AchievmentEnum
{
	e_0_Athiefprincess,
		e_1_Escapedprincess,
		e_2_TRUTHescapeprincess,
		e_3_Dortedorprincess,
		e_4_Chogeprincess,
		e_5_tweetprincess,
		e_6_burntprincess,
		e_7_fallenprincess,
		e_8_mudprincess,
		e_9_launchprincess,
		e_10_maharajaprincess,
		e_11_scareprincess,
		e_12_ninjaprincess,
		e_13_noviceprincess,
		e_14_beginningprincess,
		e_15_growingprincess,
		e_16_fullstomachprincess,
		e_17_greedyprincess,
		e_18_closeprincess,
		e_19_jumpprincess,
		e_20_richprincess,
		e_21_noisyprincess,
		e_22_collectprincess,
		e_23_thiefprincess,
		e_24_collectorprincess,
		e_25_slowprincess,
		e_26_timeprincess,
		e_27_sleepingprincess,
		e_28_,
		/// <summary>
		/// e_max takes the value 29, which equals the count of entries before it.
		/// </summary>
		e_max,
};
