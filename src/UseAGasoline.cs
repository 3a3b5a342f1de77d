using UnityEngine;

public class UseAGasoline : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        TankGasolineController.Instance.ConsumeOnce();
    }

}
