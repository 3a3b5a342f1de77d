/*
 * Presents or hides a view by playing its tween, links a back button to the previous view and
 * drives camera moves. It also blends the shadow distance toward shadowDistantce while the tween
 * runs and restores the saved distance on hide.
 */
using UnityEngine;

public class BaseViewController : BasePlayTween
{
	bool calledPresentView;
	protected bool presented;
	public bool Presented {
		get {
			// Until PresentView is first called, the state is read from whether the tween target
			// is active.
			if (!calledPresentView && tweenTarget != null) {
				presented = tweenTarget.activeSelf;
			}
			
			return presented;
		}
	}
	public float cameraFOV = -1;
	public BaseBackViewButton backButton;
	public BaseViewController previousView;
	public Transform camT;
	public bool blurCamera;
	public bool activeBlurOperation = false;
	public float shadowDistantce;
	
	public virtual void PresentView(bool present){
		// Hiding a view that is not presented does nothing.
		if (!present && !Presented) {
			return;
		}
		
		calledPresentView = true;
		if (tweenTarget != null) {		
			presented = present;
			
			PlayTween(present);
		}
		if (present) {
			if (backButton != null && previousView != null) {
				backButton.targetView = previousView;
				backButton.PresentView(true);
			}
			// Values above 1 enable the blend. The current distance is saved, OnTweenUpdate lerps
			// from it by the tween factor, and OnTweenFinish sets the final value.
			if(shadowDistantce > 1f){
				setShadowDis = true;
				originShadowDis = QualitySettings.shadowDistance;
			}
		} else {
		  if (backButton != null){
				backButton.PresentView(false);
			}
			if(setShadowDis){
				QualitySettings.shadowDistance = originShadowDis;
			}
			setShadowDis = false;
		}
		
		
		PlayCameraAnimation(present);
	}
	
	protected virtual void PlayCameraAnimation(bool present){
		if(CameraController.instance != null){
			if(camT != null && present){
				CameraController.instance.GoToTransform(camT);
			}
			if(activeBlurOperation){
				CameraController.instance.BlurCameraAndDisableUICamera(blurCamera);
			}
			if (cameraFOV > 0) {
				CameraController.instance.PlayFOV(cameraFOV);
			}
		}
	}
	
	bool setShadowDis;
	float originShadowDis;
	protected override void OnTweenFinish(){
		if(setShadowDis){
			QualitySettings.shadowDistance = shadowDistantce;
		}
	}
	protected override void OnTweenUpdate(float factor){
		if(setShadowDis){
			QualitySettings.shadowDistance = Mathf.Lerp(originShadowDis, shadowDistantce, factor);
		}
	}
}
