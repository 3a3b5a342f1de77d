using UnityEngine;

public class BaseScrollViewStaticItem : MonoBehaviour
{
}
