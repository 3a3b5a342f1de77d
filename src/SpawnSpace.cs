/*
 * A hidden box volume that hands out random spawn points.
 */
using UnityEngine;

public class SpawnSpace : TankWorldBase {

	void Awake() {
		GetComponent<MeshRenderer>().enabled = false;
	}

	public Vector3 GetRandomPosition() {
		// Each offset is up to half the local scale on its axis, and rotation is ignored. A scale
		// of (4, 1, 2) gives offsets within ±2, ±0.5 and ±1 around the position.
		return transform.position + new Vector3(Random.Range(-transform.localScale.x * 0.5f, transform.localScale.x * 0.5f),
												Random.Range(-transform.localScale.y * 0.5f, transform.localScale.y * 0.5f),
												Random.Range(-transform.localScale.z * 0.5f, transform.localScale.z * 0.5f));
	}

}
