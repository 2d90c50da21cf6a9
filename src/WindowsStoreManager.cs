using UnityEngine;

using UnityEngine.Purchasing;

public class WindowsStoreManager : MonoBehaviour {
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
