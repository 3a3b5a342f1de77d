/*
 * Places marker instances along a parabola from the player's tank to this object, then animates a
 * moving fade along them. The launch velocity comes from the tank fly system's h and maxV and the
 * scene gravity.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParbolaTrackHelper : TankWorldBase {
	public Transform prefab;
	List<Material> mats;
	float index;

	// Use this for initialization
	void Start () {
		var tankObj = GetPlayerTank();
		var ft = tankObj.GetComponent<FireTank>();
		var fs = ft.flySystemController;
		var offsetPos = transform.position - ft.transform.position;
		var h = fs.h;
		var maxV = fs.maxV;
		var v0 = GetVelocityOfFixHeightParabola(offsetPos, h, maxV, Physics.gravity.y);
		var startPos = ft.transform.position;
		var endPos = transform.position;
		var points = GetParbolaTrack(startPos, endPos, v0, Physics.gravity);
		mats = new List<Material>();
		foreach (var point in points) {
			var marker = Instantiate(prefab);
			marker.position = point;
			marker.parent = transform;

			// Each marker's own material instance is kept so its colour can change separately.
			mats.Add(marker.GetComponent<MeshRenderer>().material);
		}
	}

	// Update is called once per frame
	void Update () {
		// index advances 10 markers per second and wraps back once it passes the last marker.
		index += Time.deltaTime * 10;
		if (index > mats.Count) {
			index -= mats.Count;
		}

		for (int i = 0, imax = mats.Count; i < imax; i++) {
			var dis = Mathf.Abs(index - i);
			// Markers within 4 of index fade linearly, so distance 1 gives alpha 0.75; farther
			// ones are fully transparent.
			if (dis < 4) {
				Color c = new Color(0, 0, 0, 1 - dis / 4);
				mats[i].color = c;
			} else {
				mats[i].color = new Color(0,0,0,0);
			}
		}
	}
}
