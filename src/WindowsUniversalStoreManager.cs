using UnityEngine;

using UnityEngine.Purchasing;

public class WindowsUniversalStoreManager : MonoBehaviour {
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
