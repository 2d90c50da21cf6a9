/*
 * Pairs an ad sprite with its link string, both set per instance.
 */
#region

using SelriRex.Core;
using UnityEngine;

#endregion

public class HouseAd : MonoBehaviour
{
	#region Public Fields

	public Sprite ad;
	public string link;

	#endregion
}
