/*
 * Shared game enumerations. None sets explicit values, so members count from 0 in declaration
 * order, and inserting one in the middle renumbers everything after it.
 */
using UnityEngine;

/// <summary>
/// TestAddDebuff passes independent as the camp when applying a burning debuff.
/// </summary>
public enum CampType
{
    friendlyForce,
    enermy,
    independent,
}

public enum CurrencyType
{
    Coin,
    Cube,
    RealCurrency,
}

public enum DeadType
{
    DamageDead,
    DrownDead,
    FallDead,
}

public enum EnemyTankType
{
    E1,
    E1Water,
    E2,
    E3,
    E4,
    E5,
}

public enum GestureDirection
{
    SwipeUp,
    SwipeDown,
}

public enum LeftRightDirection
{
    left,
    right,
}

public enum MarketChannel
{
    APPLE,
    GOOGLE,
    HUAWEI_INTOUCH,
    MIGU,
    LIANTONG,
    DIANXIN,
    STEAM,
    TEST_A,
    OTHER,
}

public enum ObjectMaterialType
{
    common,
    heavyTank,
    lightTank,
    wood,
}

/// <summary>
/// Coin and cube bundles come in four levels each, followed by single items, packages and
/// reviveOnce.
/// </summary>
public enum ProductID
{
    coin_level1,
    coin_level2,
    coin_level3,
    coin_level4,
    cube_level1,
    cube_level2,
    cube_level3,
    cube_level4,
    vip,
    vampire_tank_shell,
    space_tank,
    package1,
    package2,
    package3,
    reviveOnce,
}

/// <summary>
/// Purchase results: Succeed, one for each missing in-game currency, IAPPurchaseUnknow, and
/// IsLiteVersion.
/// </summary>
public enum PurchaseCallBack
{
    Succeed,
    NoEnoughCoins,
    NoEnoughCubes,
    IAPPurchaseUnknow,
    IsLiteVersion,
}

public enum PurchaseWindow
{
    BuyCoinsWindow,
    BuyCubesWindow,
    BuySpecialWindow,
}

public enum SceneType
{
    MissionScene,
    RandomScene,
    InfinityScene,
    TeachScene,
    ShowSkillScene,
    HomeScene,
    StartScene,
}

public enum TankProperty
{
    Health,
    Armor,
    Speed,
    Damage,
    ArmorPierce,
    Skill1Level,
    Skill2Level,
}

public enum TankShellType
{
    StandardTankShell,
    BlastTankShell,
    ArmorPierceTankShell,
    VampireTankShell,
}

public enum TankType
{
    FireTank,
    PuppetTank,
    AegisTank,
    SpaceTank,
}

public enum TankUnlockCondition
{
    UTC_free,
    UTC_crcyOrPreFis,
    UTC_crcyOnly,
}
