/*
 * Shows one of three tank models and cycles through them on clicks, saving the choice under the
 * `TankNumber` preference. `OnEnable` restores the saved model and `OnMouseDown` advances a
 * counter to pick the next one. `ballData` lazily loads a `BallData` asset from `Resources`,
 * choosing the folder by the player's cohort.
 */
using UnityEngine;

public class UnlockNewTank : MonoBehaviour
{
	public Transform tank1;
	public Transform tank2;
	public Transform tank3;
	BallData _ballData;
	public BallData ballData
	{
		get
		{
			// The asset is loaded once and cached; if loading yields null, the next access tries
			// again.
			if (!_ballData)
			{
				if (VoodooSauce.GetPlayerCohort () == "NewPatternSystem") {
					_ballData = Resources.Load ("NewPatterns/BallData") as BallData;
				} else {
					_ballData = Resources.Load ("Default/BallData") as BallData;
				}
			}
			return _ballData;
		}
	}
	public static UnlockNewTank _instance;
	int tankNumer = 1;
	void Awake()
	{
		_instance = this;

	}

	void OnEnable()
    {
		tank1.gameObject.SetActive(false);
		tank2.gameObject.SetActive(false);
		tank3.gameObject.SetActive(false);
		// A missing key reads as 0, which falls through to tank 1.
		int currentTankNo = (PlayerPrefs.GetInt("TankNumber"));
		if (currentTankNo == 3) {
			tank3.gameObject.SetActive (true);

		} else if (currentTankNo == 2) {
			tank2.gameObject.SetActive (true);

		} else {
			tank1.gameObject.SetActive (true);
		}
	}
	void OnMouseDown ()
	{
		tank1.gameObject.SetActive(false);
		tank2.gameObject.SetActive(false);
		tank3.gameObject.SetActive(false);

		// `tankNumer` starts at 1 on each new instance and is not read from prefs. Clicks then go
		// 2 → tank2, 3 → tank3, 4 → tank2, 5 → tank1, 6 → tank2, because the even test wins before
		// the %3 test.
		tankNumer++;
		if (tankNumer %2 == 0) {
			tank2.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("TankNumber" , 2);
		}else if (tankNumer%3 == 0) {
			tank3.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("TankNumber" , 3);

		}else{
			tank1.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("TankNumber" , 1);
		}
	}

	public void UnlockTankPanel(){
}
}
