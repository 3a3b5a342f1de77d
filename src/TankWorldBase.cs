/*
 * Shared constants and helpers for a Unity tank game: string tables for scene names, object tags
 * and Resources paths, and an abstract MonoBehaviour base with lazily cached components, cached
 * layer masks and indices, raycasts that look past UI and water, instantiation under a parent,
 * scene-name parsing, and small math and trajectory helpers. Most lookups are resolved on first
 * use and kept in static fields, using -1 or null as the "not resolved yet" marker, so every
 * instance shares one cache. Small value types follow for a world pose, a day-of-year date, a
 * random float range and a forward/backward animation wrapper.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


/// <summary>
/// Pieces for building and recognizing scene names; the "s_l" form made by StageLevelName is what
/// GetStageLevelByLevelName, GetCurrentLoadStage and GetCurrentLoadLevel parse back from the loaded
/// scene.
/// </summary>
public static class SceneName
{
	public static string start = "Start";
	public static string splash = "Splash";
	public static string home = "Home";
	public static string load = "Load";
    /// <summary>
    /// GetCurrentLoadStage strips a leading "R" written as a literal, the same letter as this
    /// prefix, before parsing the stage number.
    /// </summary>
    public static string randomPrefix = "R";
    public static string infinityPrefix = "I";

    /// <summary>
    /// Example: StageLevelName(3, 12) returns "3_12".
    /// </summary>
    public static string StageLevelName( int s, int l )
    {
        return s + "_" + l;
    }

    /// <summary>
    /// Example: ShowWithIndex(2) returns "Show2".
    /// </summary>
    public static string ShowWithIndex( int i )
    {
        return "Show" + i;
    }
}


/// <summary>
/// Tags passed to FindGameObjectWithTag by GetPlayerTank and the spawn-root getters; each must
/// exist in the project's tag list, or Unity throws on lookup.
/// </summary>
public static class ObjectTag
{
	public static string player = "Player";
	public static string playerTankSpawnRoot = "PlayerTankSpawnRoot";
	public static string enemyTankSpawnRoot = "EnemyTankSpawnRoot";
}


/// <summary>
/// Paths relative to a Resources folder, without file extension, for Resources.Load (for example
/// through InstantiateResourceAndSetRoot); entries ending in "/" are prefixes to which an asset
/// name is appended.
/// </summary>
public static class ResourcePath
{
	public static string tankShellRoot = "1ExplosionObject/1TankShells/";
	public static string playerTankRoot = "0PlayerTanks/";
	public static string bmFontRoot = "BMFont/";
	
	public static string cannonBall = "1ExplosionObject/2Missile/CannonBall";
	public static string e3Missile = "1ExplosionObject/2Missile/E3Missile";
	public static string laserTankShell = "1ExplosionObject/2Missile/LaserTankShell";
	public static string puppetMissile = "1ExplosionObject/2Missile/PuppetMissile";
	
	public static string antiTankMine = "1ExplosionObject/3AntiTankMine/AntiTankMine";
	public static string spaceBomb = "1ExplosionObject/3AntiTankMine/SpaceBomb";
	public static string waterMine = "1ExplosionObject/3AntiTankMine/WaterMine";
	
	public static string aegisMortarRound = "1ExplosionObject/4Mortar/AegisMortarRound";
	public static string mortar = "1ExplosionObject/4Mortar/Mortar";

	public static string fireFX = "2FX/1FireFX/FireFX";
	public static string fireSoundSource = "2FX/1FireFX/FireSoundSource";

	public static string laserFireFX = "2FX/1FireFX/LaserFireFX";
	public static string laserSoundSource = "2FX/1FireFX/LaserSoundSource";

	public static string explosionRuneFX = "2FX/2ExplosionFX/ExplosionRuneFX";
	public static string landMineFX = "2FX/2ExplosionFX/LandMineFX";
	public static string missileExplosionFX = "2FX/2ExplosionFX/MissileExplosionFX";
	public static string tankShellExplosionFX = "2FX/2ExplosionFX/TankShellExplosionFX";

	public static string catchFireFX = "2FX/3DebuffFX/CatchFireFX";

	public static string deadFX = "2FX/4DeadFX/DeadFX";

	public static string wormHoleFX = "2FX/5TankSkillFX/WormHoleFX";

	public static string waterBubble = "3WaterFX/WaterBubble";
	public static string waterFoam = "3WaterFX/WaterFoam";
	public static string waterSplash = "3WaterFX/WaterSplash";

	public static string dataBase = "System/DataBase";
	public static string systemEventController = "System/SystemEventController";
	public static string bgMusicController = "System/BGMusicController";
	public static string soundController = "System/SoundController";
	public static string gameCenterController = "System/GameCenterController";
	public static string gasolineController = "System/GasolineController";
	public static string freeGiftController = "System/FreeGiftController";
	public static string iAPController = "System/IAPController";
	public static string shareController = "System/ShareController";
	public static string dummyText = "System/DummyText";
    public static string qualityController = "System/QualityController";
}




/// <summary>
/// 游戏特定属性及常量
/// </summary>
public abstract class TankWorldBase : MonoBehaviour
{
    public const int ARMOR_BASE_VALUE = 100;
    public const int TANKPTY_MAX_LEVEL = 7;//最大护甲等级

    // 最基础的开场延迟
    public const float GAME_START_DELAY = 1f;
    /// <summary>
    /// Used by SinLerp01 to map t in [0,1] onto the first quarter of a sine wave.
    /// </summary>
    public const float HALF_PI = Mathf.PI / 2;

    protected TankWorldBase() { }
	
	/// <summary>
    /// 缓存的组件
    /// </summary>
    private Rigidbody privateRigidBody;
    private Collider privateCollider;
    private AudioSource privateAudioSource;
    private Animation privateAnimation;
    private ParticleSystem privateParticleSystem;
    private Renderer privateRenderer;
    private Light privateLight;
	
	
    /// <summary>
    /// Static flags are shared by all instances and keep their values across scene loads while the
    /// app runs.
    /// </summary>
    static private bool developMode = false;
	public static bool testModeUnlock = false;
	public static bool isFirstTimeOpenGame = false;
	

    public static bool DevelopMode
    {
        get { return developMode; }
        set { developMode = value; }
    }
	
	/// <summary>
	/// Not cached: every read asks DataBaseController again.
	/// </summary>
	public static bool IsVIP
	{
		get
		{
			return DataBaseController.GetIfIsVIP();
		}
	}
	
	/// <summary>
	/// GetComponent runs only while the cached field compares equal to null; in Unity that also
	/// holds after the component is destroyed, so a removed component is looked up again, and an
	/// object without one repeats the lookup and returns null on every access. The setter overrides
	/// the cache, and the getters below follow the same pattern.
	/// </summary>
	public Rigidbody rigidBody
    {
        get {
            if( privateRigidBody == null )
            {
                privateRigidBody = GetComponent<Rigidbody>();
            }
            return privateRigidBody; }
        set { privateRigidBody = value; }
    }

    public Collider colliderCpnt
    {
        get {
            if (privateCollider == null)
            {
                privateCollider = GetComponent<Collider>();
            }
            return privateCollider; }
        set { privateCollider = value; }
    }

    public AudioSource audioSource
    {
        get {
            if (privateAudioSource == null)
            {
                privateAudioSource = GetComponent<AudioSource>();
            }
            return privateAudioSource; }
        set { privateAudioSource = value; }
    }

    public Animation animationCpnt
    {
        get {
            if (privateAnimation == null)
            {
                privateAnimation = GetComponent<Animation>();
            }
            return privateAnimation; }
        set { privateAnimation = value; }
    }

    public ParticleSystem particleSystemCpnt
    {
        get {
            if (privateParticleSystem == null)
            {
                privateParticleSystem = GetComponent<ParticleSystem>();
            }
            return privateParticleSystem; }
        set { privateParticleSystem = value; }
    }

    public Renderer rendererCpnt
    {
        get {
            if (privateRenderer == null)
            {
                privateRenderer = GetComponent<Renderer>();
            }
            return privateRenderer; }
        set { privateRenderer = value; }
    }

    public Light lightCpnt
    {
        get {
            if (privateLight == null)
            {
                privateLight = GetComponent<Light>();
            }
            return privateLight; }
        set { privateLight = value; }
    }

    // 当前坦克
    static public TankType CurrentTank 
    {
        // Nothing is stored here: each get and set goes through DataBaseController, so its stored
        // value is the only copy.
        get { return DataBaseController.GetCurrentTank();}
        set {DataBaseController.SetCurrentTank(value);}
    }
    static public TankShellType CurrentTankShell 
    { 
        get { return DataBaseController.GetCurrentTankShell(); }
        set { DataBaseController.SetCurrentTankShell(value);}
    }

    // 用到的LayerMask

    static private LayerMask defaultLayerMask = -1;
    /// <summary>
    /// LayerMask converts to and from int, so -1 marks "not resolved"; GetMask returns 0 when no
    /// named layer exists, and since 0 is not below 0 that result is cached as well.
    /// </summary>
    public static LayerMask DefaultLayerMask
    {
        get
        {
            if (defaultLayerMask < 0)
            {
                defaultLayerMask = LayerMask.GetMask("Default");
            }
            return defaultLayerMask;
        }
    }

    static private LayerMask waterLayerMask = -1;
    public static LayerMask WaterLayerMask
    {
        get
        {
            if (waterLayerMask < 0)
            {
                waterLayerMask = LayerMask.GetMask("Water");
            }
            return waterLayerMask;
        }
    }

    static private LayerMask ignoreRaycastLayerMask = -1;
    /// <summary>
    /// Callers invert this mask with ~, so raycasts hit every layer except these four, which is how
    /// rays pass through UI-ignored objects, shells and water.
    /// </summary>
    public static LayerMask IgnoreRaycastLayerMask
    {
        get
        {
            if (ignoreRaycastLayerMask < 0)
            {
                ignoreRaycastLayerMask = LayerMask.GetMask("Ignore Raycast", "IgnoreTankShell", "TankShell", "Water");
            }
            return ignoreRaycastLayerMask;
        }
    }

    static private LayerMask ignoreTankShellLayerMask = -1;
    public static LayerMask IgnoreTankShellLayerMask
    {
        get 
        {
            if (ignoreTankShellLayerMask < 0)
            {
                ignoreTankShellLayerMask = LayerMask.GetMask("IgnoreTankShell");
            }
            return ignoreTankShellLayerMask;
        }
    }

    #region Layer

    static private int defaultLayer = -1;
    /// <summary>
    /// NameToLayer returns -1 for an unknown layer name, so if the layer is missing the field stays
    /// -1 and each access repeats the lookup and returns -1.
    /// </summary>
    public static int DefaultLayer
    {
        get
        {
            if (defaultLayer < 0)
            {
                defaultLayer = LayerMask.NameToLayer("Default");
            }
            return defaultLayer;
        }
    }

    static private int waterLayer = -1;
    public static int WaterLayer
    {
        get
        {
            if (waterLayer < 0)
            {
                waterLayer = LayerMask.NameToLayer("Water");
            }
            return waterLayer;
        }
    }

    static private int ignoreRaycastLayer = -1;
    public static int IgnoreRaycastLayer 
    {
        get
        {
            if (ignoreRaycastLayer < 0)
            {
                ignoreRaycastLayer = LayerMask.NameToLayer("Ignore Raycast");
            }
            return ignoreRaycastLayer;
        }
    }

    static private int ignoreTankShellLayer = -1;
    public static int IgnoreTankShellLayer
    {
        get
        {
            if (ignoreTankShellLayer < 0)
            {
                ignoreTankShellLayer = LayerMask.NameToLayer("IgnoreTankShell");
            }
            return ignoreTankShellLayer;
        }  
    }

    #endregion

    public static Color TGray = new Color(0.73f, 0.73f, 0.73f);

    static private Camera uiCamera;
    /// <summary>
    /// Resolved through the "UICamera" tag; while no such object exists this returns null and
    /// retries on the next access, and after a scene change a destroyed camera compares null and is
    /// found again.
    /// </summary>
    public static Camera UiCamera
    {
        get
        {
            if (uiCamera == null)
            {
                GameObject cameraGO = GameObject.FindWithTag("UICamera");
                if (cameraGO != null)
                {
                    uiCamera = cameraGO.GetComponent<Camera>();
                }
            }
            return uiCamera;
        }
    }
    
    //一些射线投射
    //射线投射世界规则固定如下：线路需要穿透UI,穿透Water
    static public Ray GetMainCameraRay(Vector2 screenPoint)
    {
        // Camera.main is looked up by the MainCamera tag on each call.
        return Camera.main.ScreenPointToRay(screenPoint);
    }

    //检查是否碰到UI,要求为2D的物理模拟UI
    public static bool IfHitUI(Vector2 screenPos)
    {
        // Converts the screen point into the UI camera's world space and tests 2D colliders there,
        // counting only layers that camera renders; the Collider2D result converts to true when
        // one is found.
        if (UiCamera == null)
        {
            return false;
        }

    	Vector2 vec = UiCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y));
        return Physics2D.OverlapPoint(vec, UiCamera.cullingMask);
    }

    // 透过UI穿过Water
    static public RaycastHit GetWorldHitByScreenPoint(Vector2 p)
    {
        // The bool from Raycast is dropped; on a miss the default RaycastHit has a null collider,
        // which callers test to detect the miss.
        RaycastHit hit = new RaycastHit();
        var ray = GetMainCameraRay(p);
        Physics.Raycast(ray, out hit, float.PositiveInfinity, ~IgnoreRaycastLayerMask);
        return hit;
    }

    //检索某条射线上穿过UI/Water之后最近的物体,防止穿过水面杀死TANK
    static public RaycastHit GetWorldHitByRay(Ray ray)
    {
        // Same filter as GetWorldHitByScreenPoint, but for any ray, so a shot aimed through the
        // water surface reaches whatever lies beneath it.
        RaycastHit hit = new RaycastHit();
        Physics.Raycast(ray, out hit, float.PositiveInfinity, ~IgnoreRaycastLayerMask);
        
        return hit;
    }

    /// <summary>
    /// Returns the GameObject owning the 2D UI collider under the point, or null when there is
    /// none.
    /// </summary>
    static public GameObject GetUIObjectByScreenPoint(Vector2 p)
    {
        
    	Vector2 vec = UiCamera.ScreenToWorldPoint(new Vector3(p.x, p.y));
        Collider2D collider = Physics2D.OverlapPoint(vec, UiCamera.cullingMask);

        return collider == null ? null : collider.gameObject;
    }

    /// <summary>
    /// Prefers the hit rigidbody's object to the collider's, so hitting a child collider of a
    /// compound body returns the object that carries the Rigidbody; null on a miss.
    /// </summary>
    static public GameObject GetGameObjectByScreenPoint(Vector2 p)
    {
        RaycastHit hit = TankWorldBase.GetWorldHitByScreenPoint(p);
        if (hit.rigidbody != null)
        {
            return hit.rigidbody.gameObject;
        }
        else if (hit.collider != null)
        {
            return hit.collider.gameObject;
        }

        return null;
    }
    
    
    
	#region 世界空间到螢幕空间
    /// <summary>
    /// Maps a world point to coordinates centered on the screen middle and scaled to the fixed
    /// 1920x1080 size: viewport (0.75, 0.25) becomes (1920*0.25, 1080*-0.25) = (480, -270), with z
    /// set to 0.
    /// </summary>
    static public Vector3 GetUiPointByWorldPoint(Vector3 wPoint)
    {
        
        Vector3 p = Camera.main.WorldToViewportPoint(wPoint);
		Vector3 screenSize = ScreenSize;
        float w = screenSize.x;
        float h = screenSize.y;

        Vector3 uiPoint = new Vector3(w * (p.x - 0.5f), h * (p.y - 0.5f), 0);

        return uiPoint;
    }

    /// <summary>
    /// A fixed reference size rather than the device's pixel size; assigned to a Vector3 its z is
    /// 0.
    /// </summary>
    public static Vector2 ScreenSize{
        get { 
			return new Vector2(1920, 1080);}
		}
    #endregion
	
	
	
	/// <summary>
	/// Null when no object has the "Player" tag; with several, Unity returns one of them.
	/// </summary>
	static public GameObject GetPlayerTank()
	{
		return GameObject.FindGameObjectWithTag(ObjectTag.player);
	}

    static private Camera mCamera;

    /// <summary>
    /// Caches Camera.main and looks it up again once the cached camera is destroyed or was never
    /// found.
    /// </summary>
    public static Camera MainCamera
    {
        get 
        {
            if (mCamera == null)
            {
                mCamera = Camera.main;
            }
            return mCamera; 
        }
    }

    
    /// <summary>
    /// 实例化预设体并设置其位置和旋转参照另一个物体
    /// </summary>
    /// <param name="prefab">预设体</param>
    /// <param name="root">参考物</param>
    /// <returns></returns>
    static public GameObject InstantiateAndSetRoot(GameObject prefab, Transform root)
    {
        // After Instantiate without a parent, the local pose equals the prefab's own; reparenting
        // keeps the world pose, so the saved local values are written back to make the prefab's
        // stored transform relative to root. Example: prefab at (0,1,0) under an unrotated,
        // unscaled root at (10,0,0) ends at world (10,1,0). The clone is then activated even if
        // the prefab was saved inactive.
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        Transform trans = go.transform;
        Vector3 pos = trans.localPosition;
        Vector3 scale = trans.localScale;
        Quaternion quat = trans.localRotation;

        trans.parent = root;
        trans.localPosition = pos;
        trans.localScale = scale;
        trans.localRotation = quat;

        trans.gameObject.SetActive(true);

        return trans.gameObject;
    }

    /// <summary>
    /// Handles a Component or GameObject original; any other object type is cloned and returned
    /// without parenting or activation.
    /// </summary>
    static public UnityEngine.Object InstantiateAndSetRoot(UnityEngine.Object original, Transform root)
    {
        UnityEngine.Object obj = UnityEngine.Object.Instantiate(original);
        GameObject go = null;
        if (typeof(Component).IsAssignableFrom(obj.GetType()))
        {
            go = (obj as Component).gameObject;
        }
        else if (typeof(GameObject).IsAssignableFrom(obj.GetType()))
        {
            go = obj as GameObject;
        }

        if (go != null)
        {
            Transform trans = go.transform;
            Vector3 pos = trans.localPosition;
            Vector3 scale = trans.localScale;
            Quaternion quat = trans.localRotation;

            trans.parent = root;
            trans.localPosition = pos;
            trans.localScale = scale;
            trans.localRotation = quat;

            trans.gameObject.SetActive(true);
        }

        return obj;
    }

    /// <summary>
    /// Same parenting and activation as the GameObject overload, returning the cloned component of
    /// type T.
    /// </summary>
    static public T InstantiateAndSetRoot<T>(T origin, Transform root) where T : Component
    {
        T com = UnityEngine.Object.Instantiate(origin);
        GameObject go = com.gameObject;

        if (go != null)
        {
            Transform trans = go.transform;
            Vector3 pos = trans.localPosition;
            Vector3 scale = trans.localScale;
            Quaternion quat = trans.localRotation;

            trans.parent = root;
            trans.localPosition = pos;
            trans.localScale = scale;
            trans.localRotation = quat;

            trans.gameObject.SetActive(true);
        }

        return com;
    }

    /// <summary>
    /// The path is relative to Resources; a missing asset logs a warning and returns null, and with
    /// root left null the clone stays unparented at the prefab's own transform.
    /// </summary>
    static public GameObject InstantiateResourceAndSetRoot(string path, Transform root = null)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        if( prefab == null )
        {
            Debug.LogWarning("Can't load from path:" + path);
            return null;
        }

        return InstantiateAndSetRoot(prefab, root);
    }

    /// <summary>
    /// 启用或禁用所有碰撞器
    /// </summary>
    /// <param name="e">E.</param>
    static public void EnableAllColliders(GameObject m, bool e )
    {
        // GetComponentsInChildren without includeInactive also covers m itself but skips colliders
        // on inactive children.
        var cs = m.GetComponentsInChildren<Collider>();
        foreach (var c in cs)
        {
            c.enabled = e;
        }
    }
    /// <summary>
    /// 检查一个列表的大小并实例化或释放对象到相应大小
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list">need to check list</param>
    /// <param name="count">target count</param>
    /// <param name="prefab">prefab if needed.</param>
    /// <param name="root">instantiate root.</param>
    /// <returns></returns>
    static public List<T> ControlListCount<T>( List<T> list, int count, T prefab, Transform root ) where T : Component
    {
        // Grows or shrinks list to count. A null list starts with prefab itself as its first item,
        // activated, so prefab acts as a template already in the scene; growth clones prefab under
        // root, and shrinking destroys the extra tail objects at once and removes them. Example: 5
        // items and count 3 destroy indices 3 and 4, then RemoveRange(3, 2).
        if (list == null)
        {
            list = new List<T>();
            list.Add(prefab);
            prefab.gameObject.SetActive(true);
        }

        if (list.Count < count)
        {
            int countGrid = count - list.Count;
            for (int index = 0; index < countGrid; ++index)
            {
                Transform trans = TankWorldBase.InstantiateAndSetRoot(prefab.gameObject, root).transform;
                list.Add(trans.GetComponent<T>());
            }
        }
        else if (list.Count > count)
        {
            int minusGrid = list.Count - count;
            for( int i = list.Count - minusGrid; i < list.Count; ++ i )
            {
                GameObject.DestroyImmediate( list[i].gameObject );
            }
			list.RemoveRange(list.Count - minusGrid, minusGrid);
        }
        return list;
    }

    /// <summary>
    /// Expects the loaded scene name in StageLevelName's "s_l" form and returns {s, l}; any other
    /// name makes int.Parse or the index access throw.
    /// </summary>
    public static int[] GetStageLevelByLevelName()
    {
        string str = Application.loadedLevelName;
        string[] strs = str.Split("_".ToCharArray());
        int[] si = new int[2];
        si[0] = int.Parse(strs[0]);
        si[1] = int.Parse(strs[1]);
        return si;
    }

    /// <summary>
    /// Returns 0 unless the name, after a leading "R" is stripped, splits into exactly two parts
    /// with a numeric first part: "R3_5" and "3_5" give 3, "Home" gives 0, and "I2_4" gives 0
    /// because TryParse fails on "I2".
    /// </summary>
    public static int GetCurrentLoadStage()
    {
        string str = Application.loadedLevelName;
        if (str.StartsWith("R"))
        {
            str = str.Remove(0, 1);
        }

        string[] strs = str.Split("_".ToCharArray());
        int pl = 0;
        if (strs.Length == 2)
        {
            int.TryParse(strs[0], out pl);

        }
        return pl;
    }

    /// <summary>
    /// No prefix is stripped here, but only the second part is parsed, so "R3_5" still gives 5;
    /// names not split into two parts give 0.
    /// </summary>
    public static int GetCurrentLoadLevel()
    {
        string str = Application.loadedLevelName;
        string[] strs = str.Split("_".ToCharArray());
        int pl = 0;
        if (strs.Length == 2)
        {
            int.TryParse(strs[1], out pl);

        }
        return pl;
    }

    private static int tankTypeCount = -1;
    /// <summary>
    /// Counts enum names once and caches the result; names sharing one value are each counted.
    /// </summary>
    public static int TankTypeCount
    {
        get
        {
            if (tankTypeCount < 0)
            {
                tankTypeCount = System.Enum.GetNames(typeof(TankType)).Length;
            }
            return tankTypeCount;
        }
    }

    /// <summary>
    /// Returns the existing T or adds a new one, so the result is never a missing component.
    /// </summary>
    static public T ForceGetComponent<T>(Component m) where T : MonoBehaviour
    {
        T tComp = m.GetComponent<T>();
        if (tComp == null)
        {
            tComp = m.gameObject.AddComponent<T>();
        }
        return tComp;
    }

    public T ForceGetComponent<T>() where T : MonoBehaviour
    {
        T tComp = GetComponent<T>();
        if (tComp == null)
        {
            tComp = gameObject.AddComponent<T>();
        }

        return tComp;
    }

    /// <summary>
    /// Destroy is deferred until the end of the frame, so the component can still be found during
    /// the current frame; only the first T on the object is removed.
    /// </summary>
    static public void DestroyComponent<T>( GameObject go ) where T : Component
    {
        T c = go.GetComponent<T>();
        if( c != null )
        {
            GameObject.Destroy(c);
        }
    }

    /// <summary>
    /// Any material type not listed falls back to 0.8, the same as common.
    /// </summary>
    static public float GetDensityByObjectMaterialType(ObjectMaterialType omt)
    {
        switch (omt)
        {
            case ObjectMaterialType.common:
                return 0.8f;
            case ObjectMaterialType.heavyTank:
                return 2.0f;
            case ObjectMaterialType.lightTank:
                return 0.6f;
            case ObjectMaterialType.wood:
                return 0.5f;
            default:
                return 0.8f;
        }
    }

    /// <summary>
    /// Sums the sizes of non-trigger BoxColliders and the mesh bounds of non-trigger MeshColliders,
    /// each multiplied by co's lossyScale rather than the collider's own transform. Example: box
    /// size (1,2,1) at lossyScale (2,2,2) becomes (2,4,2) and adds 16.
    /// </summary>
    static public float GetObjectVolume(Component co)
    {
        var bCollers = co.GetComponentsInChildren<BoxCollider>();
        float volume = 0.0f;
        Vector3 lossyScale = co.transform.lossyScale;
        foreach (var collider in bCollers)
        {
            if (collider.isTrigger)
                continue;
            Vector3 size = collider.size;
            Vector3 colliderLssScaleSize = new Vector3(lossyScale.x * size.x, lossyScale.y * size.y, lossyScale.z * size.z);
            volume += colliderLssScaleSize.x * colliderLssScaleSize.y * colliderLssScaleSize.z;
        }

        var mCollers = co.GetComponentsInChildren<MeshCollider>();
        foreach (var collider in mCollers)
        {
            if (collider.isTrigger)
                continue;

            Vector3 size = collider.sharedMesh.bounds.size;
            Vector3 colliderLssScaleSize = new Vector3(lossyScale.x * size.x, lossyScale.y * size.y, lossyScale.z * size.z);
            volume += colliderLssScaleSize.x * colliderLssScaleSize.y * colliderLssScaleSize.z;
        }

        return volume;
    }

    /// <summary>
    /// Lowest world-space y among the colliders' bounds, skipping triggers in the loop; with no
    /// colliders at all it returns the transform's own y.
    /// </summary>
    static public float GetMinHeightOfTransform(Transform t)
    {
        var csArr = t.GetComponentsInChildren<Collider>();
        if (csArr.Length == 0)
        {
            return t.position.y;
        }
        float r = csArr[0].bounds.min.y;
        foreach (var c in csArr)
        {
            if (c.isTrigger)
            {
                continue;
            }
            float minHeight = c.bounds.min.y;
            if (minHeight < r)
            {
                r = minHeight;
            }
        }
        return r;
    }

    /// <summary>
    /// Null when no object in the scene has the spawn-root tag.
    /// </summary>
    static public Transform GetPlayerTankSpawnRoot()
    {
        GameObject root = GameObject.FindGameObjectWithTag(ObjectTag.playerTankSpawnRoot);

        return root == null ? null : root.transform;
    }

    static public Transform GetEnemyTankSpawnRoot()
    {
        GameObject root = GameObject.FindGameObjectWithTag(ObjectTag.enemyTankSpawnRoot);

        return root == null ? null : root.transform;
    }
    // 限制变量位置并返回
    static public int IntClamp(int v, int max, int min)
    {

        // Argument order is max then min, the reverse of Mathf.Clamp: IntClamp(12, 10, 0) returns
        // 10 and IntClamp(-3, 10, 0) returns 0.
        if (v > max)
        {
            v = max;
        }
        else if (v < min)
        {
            v = min;
        }

        return v;
    }
    //插值
    public static int IntLerp(int from, int to, float t)
    {
        // The offset is truncated toward zero: IntLerp(0, 10, 0.55f) gives (int)5.5 = 5, and
        // IntLerp(10, 0, 0.55f) gives (int)-5.5 + 10 = 5.
        t = Mathf.Clamp01(t);

        return (int)((to - from) * t) + from;
    }

    public delegate void VoidDelegate();


    /// <summary>
    /// Smoothstep 3t² - 2t³: t = 0.25 gives (3 - 0.5) * 0.0625 = 0.15625; t is not clamped, but
    /// Mathf.Lerp clamps its factor to [0,1].
    /// </summary>
    public static float SmoothLerp(float from, float to, float t)
    {
        float f = ((3 - 2 * t) * t * t);
        return Mathf.Lerp(from, to, f);
    }

    /// <summary>
    /// Same curve without any clamp, so t outside [0,1] gives values that leave [0,1].
    /// </summary>
    public static float SmoothLerp01(float t)
    {
        return ((3 - 2 * t) * t * t);
    }

    //用于开缓变
    public static float SinLerp01(float t)
    {
        // Ease-out: t = 0.5 gives sin(π/4) ≈ 0.707, fast at the start and slow at the end.
        t = Mathf.Clamp01(t);
        return Mathf.Sin(t * HALF_PI);
    }

    /// <summary>
    /// Puts a 2D x,y onto the ground plane as x,z with height 0; Vector3ToVector2 reverses this by
    /// dropping y.
    /// </summary>
    public static Vector3 Vector2ToVector3(Vector2 v2)
    {
        return new Vector3(v2.x, 0, v2.y);
    }

    public static Vector2 Vector3ToVector2(Vector3 v3)
    {
        return new Vector2(v3.x, v3.z);
    }

    /// <summary>
    /// Each component is drawn independently in [-1,1], so points fill a square and lengths reach
    /// up to √2; the result is not normalized.
    /// </summary>
    public static Vector2 GetRandomVector2()
    {
        float x = UnityEngine.Random.Range(-1f, 1f);
        float y = UnityEngine.Random.Range(-1f, 1f);
        return new Vector2(x, y);
    }

    /// <summary>
    /// True only when both x and z differ by less than 0.2; y is ignored.
    /// </summary>
    public static bool Vector3HorizontalClose(Vector3 v1, Vector3 v2)
    {
        if (Mathf.Abs(v1.x - v2.x) < 0.2 && Mathf.Abs(v1.z - v2.z) < 0.2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //判定是否在
    public static bool InBox(Vector3 p1, Vector3 box, Vector3 boxSize)
    {
        // Axis-aligned test around the box center with strict comparisons, so points on a face
        // count as outside. Example: size (2,2,2) gives half-size 1, and offset (0.9, 0, -0.5) is
        // inside.
        Vector3 d = p1 - box;
        Vector3 hSize = boxSize * 0.5f;
        if (Mathf.Abs(d.x) < hSize.x && Mathf.Abs(d.y) < hSize.y && Mathf.Abs(d.z) < hSize.z)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Inserts a comma every three digits from the right; the + i in index accounts for commas
    /// already inserted. Example: "1234567" gets a comma at 4, giving "1234,567", then at 8 - 7 =
    /// 1, giving "1,234,567", and stops when 9 &lt; 7 fails.
    /// </summary>
    static public string IntToStringMoneyQuantity(int c)
    {
        string str = c.ToString();
        for (int i = 0; (i + 1) * 3 < str.Length - i; i++)
        {
            int index = (i + 1) * 3 + i;
            int insertPoint = str.Length - index;
            str = str.Insert(insertPoint, ",");
        }

        return str;
    }

    /// <summary>
    /// Returns the squared launch speed s² for which velocity dirVec * s, under signed vertical
    /// gravity such as -9.81, passes through targetVec relative to the launch point; dirVec need
    /// not be unit length, and its vertical part is taken as a magnitude.
    /// </summary>
    public static float GetSqrSpeedOfParabolaTrajectory(Vector3 targetVec, Vector3 dirVec, float gravity)
    {
        float g = gravity;
        Vector3 t = targetVec;
        t.y = 0;
        float tx = t.magnitude;
        float x = t.sqrMagnitude;

        Vector3 d = dirVec;
        d.y = 0;

        Vector3 dv = dirVec;
        dv.x = 0;
        dv.z = 0;
        float dx = d.magnitude;
        float dv0 = dv.magnitude;

        float y = targetVec.y;

        // Example: target (10,0,0), dir (1,1,0), g = -9.81 gives -9.81*100 / (1*(0 - 20)) = 49.05,
        // so s ≈ 7.0 and the velocity (7,7,0) lands at height ≈ 0 after 10/7 s.
        float speed = g * x / (dx * dx * (2 * y - 2 * tx * dv0 / dx));

        return speed;
    }
    /// <summary>
    /// 把坐标差高度固定一个值的抛物线物体
    /// </summary>
    /// <param name="targetVec"></param>
    /// <param name="h"></param>
    /// <param name="maxv"></param>
    /// <param name="g"></param>
    /// <returns></returns>
    public static Vector3 GetVelocityOfFixHeightParabola(Vector3 targetVec, float h, float maxv, float g)
    {
        // Rises to height h above the start: v = √(2gh) and the rise takes v/g; the fall covers h
        // minus the target's height (at least 0), and the horizontal speed covers the horizontal
        // offset in the total time, capped at maxv. Example: g = 10, h = 5, target (8,0,6) gives
        // times 1 + 1 = 2 and velocity (4,10,3).
        g = Mathf.Abs(g);
        float v = Mathf.Sqrt(2 * g * h);
        float upTime = v / g;
        float limitY = h - targetVec.y;
        if (limitY < 0)
        {
            limitY = 0;
        }
        float dwTime = Mathf.Sqrt(2 * limitY / g);
        float totalTime = upTime + dwTime;
        Vector3 velo = targetVec;
        velo.y = 0;
        velo /= totalTime;
        if (velo.magnitude > maxv)
        {
            velo *= maxv / velo.magnitude;
        }
        velo.y = v;
        return velo;
    }

    /// <summary>
    /// Flight time is the horizontal distance divided by the horizontal speed; g is a full vector
    /// such as Physics.gravity.
    /// </summary>
    public static Vector3[] GetParbolaTrack(Vector3 startPos, Vector3 endPos, Vector3 velocity, Vector3 g)
    {
        Vector3 h = endPos - startPos;
        h.y = 0;
        Vector3 v = velocity;
        v.y = 0;
        float time = h.magnitude / v.magnitude;
        int sampleCount = 14;
        Vector3[] arr = new Vector3[sampleCount];
        float deltaTime = time / sampleCount;
        for (int i = 0; i < arr.Length; ++i)
        {
            // The 14 samples sit at the midpoints of equal intervals, so neither endpoint is
            // included; a time of 1.4 gives t = 0.05, 0.15, …, 1.35.
            float t = deltaTime * (i + 0.5f);
            arr[i] = startPos + velocity * t + 0.5f * g * t * t;
        }

        return arr;

    }

    /// <summary>
    /// UTC ticks in 100-nanosecond units, 10,000,000 per second.
    /// </summary>
    public static long CurrentSystemTicks()
    {
        return System.DateTime.UtcNow.Ticks;
    }

}

/// <summary>
/// Snapshot of a world pose; the Transform constructor copies world (not local) position and
/// rotation, and the copy does not follow later movement.
/// </summary>
public struct V3AndQuat
{
    public Vector3 position;
    public Quaternion rotation;

    public V3AndQuat(Vector3 pos, Quaternion quat)
    {
        position = pos;
        rotation = quat;
    }

    public V3AndQuat( Transform trans )
    {
        position = trans.position;
        rotation = trans.rotation;
    }
}

public struct SimpleDate
{
    public int dayOfYear;
    public int year;

    public SimpleDate( int d, int y )
    {
        dayOfYear = d;
        year = y;
    }

    /// <summary>
    /// Writes "dayOfYear year" with one space, the format Parse reads back; day 45 becomes "45 "
    /// followed by the year.
    /// </summary>
    public string ToString()
    {
        return dayOfYear.ToString() + " " + year.ToString();
    }

    /// <summary>
    /// Requires exactly two space-separated parts, and anything else returns (-1, -1); empty
    /// entries are kept, so a double space gives three parts, and non-numeric parts make int.Parse
    /// throw.
    /// </summary>
    public static SimpleDate Parse( string str )
    {
        string[] ss = str.Split(new string[]{ " " }, System.StringSplitOptions.None);
        if( ss.Length == 2 )
        {
            return new SimpleDate(int.Parse(ss[0]), int.Parse(ss[1]));
        }
        return new SimpleDate(-1, -1);
    }

    public static SimpleDate Now()
    {
        // Uses local time, not UTC.
        int d = System.DateTime.Now.DayOfYear;
        int y = System.DateTime.Now.Year;
        return new SimpleDate(d, y);
    }

    /// <summary>
    /// Days from date1 to date2. In the same year it is the difference of dayOfYear; otherwise it
    /// adds the days left in date1's year, date2's dayOfYear and 365 or 366 for each full year
    /// between. Example: day 360 of a non-leap year to day 5 of the next year gives (365 - 360) + 5
    /// = 10.
    /// </summary>
    public static int operator-( SimpleDate date2, SimpleDate date1 )
    {
        if( date1.year == date2.year )
        {
            return date2.dayOfYear - date1.dayOfYear;
        }
        int d1 = System.DateTime.IsLeapYear(date1.year) ? 366 - date1.dayOfYear :365 - date1.dayOfYear;
        int d2 = date2.dayOfYear;
        int sum = d1 + d2;
        if( date2.year - date1.year > 1)
        {
            for( int i = date1.year + 1; i < date2.year; i ++ )
            {
                if( System.DateTime.IsLeapYear( i ) )
                {
                    sum += 366;
                }
                else
                {
                    sum += 365;
                }
            }
        }
        return sum;
    }
}

/// <summary>
/// Serializable so min and max can be set in the Inspector; FloatValue draws one random value in
/// [min, max] on first read and keeps it until UpdateValue draws again.
/// </summary>
[System.Serializable]
public class RangeFloat
{
    public float min = 0.5f;
    public float max = 1.5f;
    private float floatValue;
    private bool inited;

    /// <summary>
    /// Example: RangeFloat(2) gives min 1.5 and max 2.5; the stored average is replaced on the
    /// first FloatValue read, since inited starts false.
    /// </summary>
    public RangeFloat(float averageFloat)
    {
        min = averageFloat - 0.5f;
        max = averageFloat + 0.5f;
        floatValue = averageFloat;
    }

    public float FloatValue
    {
        get
        {
            if (!inited)
            {
                inited = true;
                UpdateValue();
            }
            return floatValue;
        }
    }

    public void UpdateValue()
    {
        floatValue = UnityEngine.Random.Range(min, max);
    }
}


/// <summary>
/// Wraps an Animation's default clip: its AnimationState is fetched by clip name on first use, and
/// forwardPlaying records whether the last play went forward so PlayBack and PlayForwardIfNotPlayed
/// can act on it.
/// </summary>
[System.Serializable]
public class AniController
{
    public Animation ani;
    private AnimationState aniState;
    private bool forwardPlaying;

    public float Length
    {
        get
        {
            if (aniState == null)
            {
                aniState = ani[ani.clip.name];
            }
            return aniState.length;
        }
    }

    public void PlayForward()
    {
        if (aniState == null)
        {
            aniState = ani[ani.clip.name];
        }
        forwardPlaying = true;
        aniState.speed = 1;
        ani.Play();
    }

    /// <summary>
    /// Does nothing after a forward play until PlayBack clears the flag, so repeated calls don't
    /// restart the clip.
    /// </summary>
    public void PlayForwardIfNotPlayed()
    {
        if (aniState == null)
        {
            aniState = ani[ani.clip.name];
        }
        if (forwardPlaying)
        {
            return;
        }
        forwardPlaying = true;
        aniState.speed = 1;
        ani.Play();
    }

    /// <summary>
    /// Plays in reverse at speed -1; when the last play was forward and the state's time is 0, time
    /// jumps to the clip's length so the reverse run starts from the end.
    /// </summary>
    public void PlayBack()
    {
        if (aniState == null)
        {
            aniState = ani[ani.clip.name];
        }
        if (forwardPlaying)
        {
            if (aniState.time == 0)
            {
                aniState.time = aniState.length;
            }
        }
        forwardPlaying = false;
        aniState.speed = -1;
        ani.Play();
    }



    public bool IsPlaying
    {
        get { return ani.isPlaying; }
    }

    public void Pause()
    {
        ani.Stop();
    }
}
