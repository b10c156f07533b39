/*
 * Enumerates idle plus five query kinds, three of them about points.
 */
using UnityEngine;

public enum TapjoyStates
{
	idle,
	queryFeaturedApp,
	queryDisplayAd,
	queryTapPoints,
	querySpendPoints,
	queryAwardPoints
}
