/*
 * Mine type that declares no members and takes all of its behaviour from ExplosionObject.
 */
using UnityEngine;

public class AntiTankMine : ExplosionObject
{

}
