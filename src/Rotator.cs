/*
 * Spins its GameObject about local Z at rotationSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	#region Public Fields

	public float rotationSpeed;

	#endregion

	#region Unity

	private void Update()
	{
		transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
	}

	#endregion
}
