/*
 * Each frame sets the orthographic size to half the viewport's pixel height times world Y scale.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Orthographic Camera")]
[ExecuteInEditMode]
public class UIOrthoCamera : MonoBehaviour
{
	Camera mCam;
	Transform mTrans;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		mTrans = transform;
		mCam.orthographic = true;
	}

	void Update ()
	{
		float halfBottom = (mCam.rect.yMin * Screen.height) * 0.5f;
		float halfTop = (mCam.rect.yMax * Screen.height) * 0.5f;
		// Example: a full rect on an 800-pixel screen at scale 1 gives (400 - 0) * 1 = 400.
		float size = (halfTop - halfBottom) * mTrans.lossyScale.y;

		if (!Mathf.Approximately(mCam.orthographicSize, size))
			mCam.orthographicSize = size;
	}
}
