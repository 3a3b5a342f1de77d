/*
 * The base class applies the current quality level in Start and follows
 * QualityController.onQualityChanged until destroyed. Levels below 3 give the camera blur more
 * downsampling and one iteration, and higher levels less downsampling and two iterations.
 * QualitySetter sets the shadow distance whatever the level.
 */
using UnityEngine;

public abstract class BaseQualitySetter : MonoBehaviour
{
	protected abstract void OnQualityChanged( int level );
	
	void Start()
	{
		OnQualityChanged( QualityController.currentQualityLevel );
		QualityController.onQualityChanged += OnQualityChanged;
	}
	
	void OnDestroy()
	{
		QualityController.onQualityChanged -= OnQualityChanged;
	}
}

public class CameraQualitySetter : BaseQualitySetter
{
	[SerializeField]
	private UnityStandardAssets.ImageEffects.BlurOptimized blur;

	protected override void OnQualityChanged( int level )
	{
		if( level < 3 )
		{
			blur.downsample = 2;
			blur.blurIterations = 1;
		}
		else
		{
			blur.downsample = 1;
			blur.blurIterations = 2;
		}
	}
}

public class QualitySetter : BaseQualitySetter
{
    public float shadowDistance = 35f;

    protected override void OnQualityChanged (int level)
    {
        QualitySettings.shadowDistance = shadowDistance;
    }
}
