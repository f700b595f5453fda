/*
 * Component exposing a public `ShowRewardedAd` method; its body is empty, so calls have no effect.
 */
using UnityEngine;

public class VideoAds : MonoBehaviour
{
	public void ShowRewardedAd()
	{
		
	}
}
