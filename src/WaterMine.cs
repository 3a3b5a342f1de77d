/*
 * Mine type that declares no members and relies entirely on ExplosionObject.
 */
using UnityEngine;

public class WaterMine : ExplosionObject
{

}
