/*
 * Scrolls the track texture along its V axis in proportion to the distance driven, so the tread
 * appears to roll.
 */
using UnityEngine;

public class TankTrack : TankWorldBase
{
	private Material trackMaterial;


	public float trackTextureLength = 0.903f;

	public void UpdateTankTrackByMoveDis (float moveDis)
	{

		if (trackMaterial == null) {
			trackMaterial = GetComponent<Renderer> ().material;
		}

		// Distance is converted to texture repeats: with length 0.903, moving about 0.18 shifts
		// the offset by 0.2. C# % keeps the sign, so forward motion keeps the offset in (-1, 0].
		float disPer = moveDis / trackTextureLength;
		Vector2 cuOffSet = trackMaterial.mainTextureOffset;

		float offsetY = cuOffSet.y;

		float offYMore = (offsetY - disPer) % 1;

		trackMaterial.mainTextureOffset = new Vector2 (0, offYMore);


	}

}
