/*
 * Component that only holds an admobScript reference, with no behaviour.
 */
using UnityEngine;


public class AdmobAds : MonoBehaviour {
	public admobScript admob;
}
