/*
 * Aims a turret and its gun at a point, fires shells under a cooldown, and picks a fire point from
 * a screen position. The turret only yaws around its own up axis, while the gun pitches within the
 * elevation and depression limits. The last aim direction is cached so that LateUpdate can re-aim
 * when the parent body turns. Firing spawns a shell at the muzzle, pulls it back toward the gun
 * root when something blocks the barrel, and pushes an airborne body back. Angle-derived values
 * are computed on first use and cached.
 */
using UnityEngine;

public class BaseTurret : TankWorldObject {

    #region setting
    public float elevationDeg = 60;
    public float depressionDeg = 5;
    public bool keepOrientation = true;
    public bool canFire = true;
    #endregion

    #region componets
    BaseTankBody baseTankBody;
    public virtual BaseTankBody TankBody {
        // Setting a body copies its camp to the turret and makes the body the source of shell
        // damage. Clearing it makes the turret the source. tankShellDamage must be assigned before
        // either case runs.
        set {
            baseTankBody = value;
            if (value != null) {
                ObjectCampType = value.ObjectCampType;
                tankShellDamage.damageSource = baseTankBody.gameObject;
            } else {
                tankShellDamage.damageSource = gameObject;
            }
        }

        get {
            return baseTankBody;
        }
    }

    public Transform gunRoot;
    public BaseTankShell tankShellPrefab;
    public Transform tankShellOrigin;
    public FireFx fireFX;
    #endregion

    #region damage
    /// <summary>
    /// Keeps the shell damage camp in step with the turret's camp.
    /// </summary>
    public override CampType ObjectCampType {
        get {
            return base.ObjectCampType;
        }
        set {
            base.ObjectCampType = value;
            tankShellDamage.campType = value;
        }
    }
    public Damage tankShellDamage;
    #endregion

    #region cache varilables

    Vector3 cacheTargetVec;
    Vector3 maxElevationVec = Vector3.zero;
    Vector3 minDepressionVec = Vector3.zero;

    Vector3 MaxElevationVec {
        get {
            // Unit vector in turret-local space at the elevation limit. 60 degrees gives forward
            // plus up times tan 60, about (0, 1.73, 1), which normalizes to (0, 0.866, 0.5). It is
            // cached after the first read.
            if (maxElevationVec == Vector3.zero) {
                maxElevationVec =
                    Vector3.forward + Vector3.up * Mathf.Tan(elevationDeg * Mathf.Deg2Rad);
                maxElevationVec.Normalize();
            }
            return maxElevationVec;
        }
    }

    Vector3 MinDepressionVec {
        get {
            // Tilted down by depressionDeg instead: 5 degrees gives about (0, -0.087, 0.996).
            if (minDepressionVec == Vector3.zero) {
                minDepressionVec =
                    Vector3.forward - Vector3.up * Mathf.Tan(depressionDeg * Mathf.Deg2Rad);
                minDepressionVec.Normalize();
            }
            return minDepressionVec;
        }
    }

    float cosElevation;

    float CosElevation {
        get {
            // Minimum dot product allowed between the turret's forward and an upward gun
            // direction. 60 degrees gives 0.5.
            if (cosElevation == 0) {
                cosElevation = Mathf.Cos(elevationDeg * Mathf.Deg2Rad);
            }
            return cosElevation;
        }
    }

    float cosDepression;

    float CosDepression {
        get {
            if (cosDepression == 0) {
                cosDepression = Mathf.Cos(depressionDeg * Mathf.Deg2Rad);
            }
            return cosDepression;
        }
    }

    float gunRootHeight = -1;

    public float GunRootHeight {
        get {
            // Sum of the turret's and the gun root's local y offsets. A negative value marks it
            // unset, and the setter can override it.
            if (gunRootHeight < 0) {
                gunRootHeight = transform.localPosition.y + gunRoot.localPosition.y;
            }
            return gunRootHeight;
        }
        set {
            gunRootHeight = value;
        }
    }

    float gunRootLength;

    public float GunRootLength {
        get {
            // Barrel length from the gun root to the shell origin, which Fire uses to place
            // shells.
            if (gunRootLength == 0) {
                gunRootLength = Vector3.Distance(gunRoot.position, tankShellOrigin.position);
            }
            return gunRootLength;
        }
    }

    #endregion

    #region start
    protected virtual void Start() {
        // Starts the cached aim along the current forward, so KeepOrientation has a direction
        // before any aim call.
        cacheTargetVec = transform.forward;
        //initial box collider
        turretCollider = GetComponentInChildren<BoxCollider>();
    }
    #endregion

    #region update
    protected virtual void Update() {
    }

    protected virtual void LateUpdate() {
        KeepOrientation();
    }

    #endregion

    #region motion
    /// <summary>
    /// Make turret look at the dir
    /// </summary>
    /// <param name="dir"></param>
    public virtual void MakeTurretLookDir(Vector3 dir) {
        // Crossing with up twice keeps only the part of dir that is perpendicular to up, so the
        // turret only yaws. With up (0,1,0) and dir (1,1,0), the new forward is (1,0,0).
        var turretUpDir = transform.up;
        var crossNewWithUpDir = Vector3.Cross(dir, turretUpDir);
        var newTurretForward = Vector3.Cross(turretUpDir, crossNewWithUpDir);
        transform.LookAt(transform.position + newTurretForward, transform.up);

        // The direction is cached for KeepOrientation. When x or z lies strictly between 0 and 1,
        // both are divided by it and scaled by 50, so (0.5, 0, 2) becomes (50, 0, 200).
        cacheTargetVec = dir;
        if (cacheTargetVec.x < 1f && cacheTargetVec.x > 0f) {
            var absX = Mathf.Abs(cacheTargetVec.x);
            cacheTargetVec.x = (cacheTargetVec.x / absX) * 50;
            cacheTargetVec.z = (cacheTargetVec.z / absX) * 50;
        }
        if (cacheTargetVec.z < 1f && cacheTargetVec.z > 0f) {
            var absZ = Mathf.Abs(cacheTargetVec.z);
            cacheTargetVec.x = (cacheTargetVec.x / absZ) * 50;
            cacheTargetVec.z = (cacheTargetVec.z / absZ) * 50;
        }
    }

    /// <summary>
    /// Make the gun look at the targetPoint
    /// </summary>
    /// <param name="targetPoint"></param>
    public virtual void MakeGunLookAt(Vector3 targetPoint) {
        // The turret yaws first so that transform.forward and right reflect the new heading before
        // the gun pitch is clamped.
        var dir = targetPoint - transform.position;
        MakeTurretLookDir(dir);
        var newForward = (targetPoint - gunRoot.position).normalized;
        // Upward aims are checked against the elevation cosine and downward ones against the
        // depression cosine. A smaller dot means a wider angle, so the limit vector replaces the
        // aim. With a 60 degree limit, an aim 70 degrees up has a dot of about 0.34, below 0.5,
        // and is clamped.
        if (Vector3.Dot(newForward, transform.up) > 0) {
            if (Vector3.Dot(transform.forward, newForward) < CosElevation) {
                //exceed the elevation, fix it
                newForward = transform.TransformVector(MaxElevationVec);
            }
        } else if (Vector3.Dot(transform.forward, newForward) < CosDepression) {
            //exceed the depression, fix it
            newForward = transform.TransformVector(MinDepressionVec);
        }
        // Building up from the new forward and the turret's right keeps the gun from rolling. A
        // forward of (0,0,1) with right (1,0,0) gives an up of (0,1,0).
        var newUp = Vector3.Cross(newForward, transform.right);
        gunRoot.LookAt(gunRoot.position + newForward, newUp);
    }
    #endregion

    #region fire
    public TimeCD tankShellTimeCD;

    /// <summary>
    /// Fire tankshell
    /// </summary>
    public virtual bool Fire() {

        // Cooldown is checked before canFire, so a blocked shot during cooldown still shows the
        // alert. The cooldown starts only when firing is allowed.
        if (tankShellTimeCD.isCDing) {
            tankShellTimeCD.ShowInCDAlert();
            return false;
        }

        if (!canFire) {
            return false;
        }

        tankShellTimeCD.StartCoolDown();

        var shell =
            TankWorldBase.InstantiateAndSetRoot<BaseTankShell>
                (tankShellPrefab, tankShellOrigin);
        // Damage and camp are set on the shell before it is repositioned.
        shell.InitTankShellProperty(tankShellDamage, ObjectCampType);
        //shell don't hit the turret
        if (gunRoot != null) {
            // A ray runs along the barrel from the gun root. If it hits something nearer than the
            // barrel length, the shell is moved back along the barrel to that distance, but at
            // least 0.4. With a barrel of 2 and a hit at 1, the shell sits halfway.
            Ray hitRay = new Ray(gunRoot.position, gunRoot.forward);
            RaycastHit hit = TankWorldBase.GetWorldHitByRay(hitRay);
            if (hit.collider != null) {
                float hitDistance = hit.distance;
                if (hitDistance < GunRootLength) {
                    //if the shell is too close to the gun, maybe hit the gun
                    //so make the shell closer to gun
                    if (hitDistance < 0.4f) { //if hit point is too close, move it away a little
                        hitDistance = 0.4f;
                    }

                    Vector3 dstPos = Vector3.Lerp(gunRoot.position, tankShellOrigin.position,
                                                  hitDistance / GunRootLength);
                    shell.transform.position = dstPos;
                }
            }
        }

        // Recoil reads the shell's rigidbody, so it runs after the shell is created and placed.
        FireRecoil(shell);

        if (fireFX != null) {
            fireFX.OnFire();
        }

        return true;
    }

    /// <summary>
    /// Fire and point the gun point to targetPoint
    /// </summary>
    /// <returns></returns>
    public virtual bool FireAt(Vector3 targetPoint) {
        // Checked before aiming, so a disallowed shot does not swing the gun.
        if (!canFire) {
            return false;
        }
        MakeGunLookAt(targetPoint);
        return Fire();
    }

    #endregion

    #region auto shoot
    /// <summary>
    /// Calculate the best fire position from screenPoint.
    /// return vector3.
    /// </summary>
    public virtual Vector3 GetBestFirePosition(Vector2 mp) {

        // Visible living targets yield their center and other dynamic bodies yield the hit point.
        // Static surfaces yield a point lifted off the surface, and a miss yields Vector3.zero.
        RaycastHit hit = TankWorldBase.GetWorldHitByScreenPoint(mp);

        //if hit rigidbody
        if (hit.rigidbody != null && !hit.rigidbody.isKinematic) {
            var lifeObj = hit.rigidbody.GetComponent<TankWorldLifeObject>();
            //if life target
            if (lifeObj != null && !lifeObj.inWater
                && CanSeeTarget(lifeObj)) {
                return lifeObj.Center;
            } else {
                return hit.point;
            }
        }

        //hit non-rigidbody
        if (hit.collider != null) {
            Collider hitCollider = hit.collider;
            float willFireHeight;
            // When the hit is water and the body is in water, the lift is the vertical gap between
            // the gun root and the water object. Otherwise it is 80% of the gun root height.
            if (hitCollider.gameObject.layer == TankWorldBase.WaterLayer
                && TankBody != null && TankBody.inWater) {
                willFireHeight = (gunRoot.position.y - hitCollider.transform.position.y);
                willFireHeight = Mathf.Abs(willFireHeight);
            } else {
                willFireHeight = GunRootHeight * 0.8f;
            }
            // The lift follows the surface normal, scaled by how closely that normal matches the
            // turret's up. A flat floor under an upright turret with a height of 1.5 lifts the
            // point 1.2, and a vertical wall lifts it not at all.
            Vector3 hitNormal = hit.normal.normalized;
            Vector3 turretDir = transform.up;
            Vector3 newFirePosition = hit.point + 
                Vector3.Dot(hitNormal, turretDir) * hitNormal * willFireHeight;
            return newFirePosition;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// If the turret can see the target
    /// </summary>
    /// <returns><c>true</c>, if see target was caned, <c>false</c> otherwise.</returns>
    /// <param name="t">T.</param>
    public virtual bool CanSeeTarget(TankWorldLifeObject t) {
        // Casts from the gun root toward the target center on every layer outside the ignore mask.
        // The target is seen only when the first hit is its own rigidbody or, if it has none, a
        // collider under it.
        if (t == null) {
            return false;
        }
        var gunShootPosition = gunRoot.position;
        Ray hitRay = new Ray(gunShootPosition, t.Center - gunShootPosition);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(hitRay, out hit,
                            Mathf.Infinity, ~TankWorldBase.IgnoreRaycastLayerMask)) {
            if (t.rigidBody != null) {
                return hit.rigidbody == t.rigidBody;
            } else {
                return hit.collider.GetComponentInParent<TankWorldLifeObject>() == t;
            }
        } else {
            return false;
        }
    }
    #endregion

    #region Orientation
    /// <summary>
    /// Parent forward at the last re-aim. It starts at zero, so with keepOrientation set the first
    /// LateUpdate always re-aims.
    /// </summary>
    Vector3 parentForward = new Vector3();

    void KeepOrientation() {
        if (keepOrientation) {
            var originOrientation = parentForward;
            var delataOrientation = originOrientation - transform.parent.forward;
            
            // Re-aims only when the parent's forward has moved more than 0.05 (0.0025 squared),
            // about 2.9 degrees of turn, and then restores the cached aim.
            if (delataOrientation.sqrMagnitude > 0.0025f) {
                MakeTurretLookDir(cacheTargetVec);
                parentForward = transform.parent.forward;
            }
        }
    }

    #endregion

    #region fire recoil
    /// <summary>
    /// Found in Start. Its attached rigidbody receives the recoil.
    /// </summary>
    protected BoxCollider turretCollider;
    /// <summary>
    /// Virtual method for shell active bullet speed to push the tank
    /// </summary>
    /// <param name="tankShell">Tank shell.</param>
    protected virtual void FireRecoil(BaseTankShell tankShell) {
        //tankbody and shell not null
        if (TankBody != null && !TankBody.OnGround && tankShell.rigidBody != null) {
            var rb = tankShell.rigidBody;
            var momentum = rb.velocity.magnitude * rb.mass;
            var force = momentum / Time.smoothDeltaTime * 0.6f;
            turretCollider.attachedRigidbody.AddForceAtPosition(
                -tankShell.transform.forward * force,
                tankShell.transform.position);
        }
    }
    #endregion
}
