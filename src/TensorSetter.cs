using UnityEngine;

public class TensorSetter : MonoBehaviour {
	public Rigidbody rb;
	public float tensorValueM = 1f;

	float cacheTensorValueM;

	// Use this for initialization
	void Start () {
		rb.inertiaTensor = rb.inertiaTensor * tensorValueM;
		cacheTensorValueM = tensorValueM;
	}

	// Update is called once per frame
	void Update () {
		if (cacheTensorValueM != tensorValueM) {
			rb.inertiaTensor = rb.inertiaTensor / cacheTensorValueM * tensorValueM;
			cacheTensorValueM = tensorValueM;
		}
	}
}
