/*
 * One entry in the tank shell scroll list. InitWithIndex binds it to the shell whose enum value
 * equals its index and shows the lock and in-use markers. It also places a display copy of the
 * shell model under modelRoot. While scrolling, CheckCloseToCenter scales the model and tints the
 * background by distance from the centre. Centering or clicking sends the shell to the shared
 * introduce controller, and a click also equips the shell when it is unlocked.
 */
using UnityEngine;


public class SelectTankShellButton : BaseScrollViewItem
{
    public TankShellType tankShellType;
    public UILocalize tankShellNameLblLoz;
    public GameObject lockSprite;
    public GameObject currentUsingSprite;
    public Transform modelRoot;
    public TankShellIntroduceController introduceController;
    public UISprite bgSprite;

    public Color highLightColor;
    public float centerIndex;

    float modelBaseScale;
    bool unlocked;
    Transform tankShellTrans;

    /// <summary>
    /// Subscribes in Start and unsubscribes in OnDestroy, so the markers stay current even while
    /// the object is inactive.
    /// </summary>
    void Start()
    {
        DataBaseController.onCurrentTankShellChanged += OnCurrentTankShellChanged;
        DataBaseController.onTankShellUnlocked += OnTankShellUnlocked;
    }

    void OnDestroy()
    {
        DataBaseController.onCurrentTankShellChanged -= OnCurrentTankShellChanged;
        DataBaseController.onTankShellUnlocked -= OnTankShellUnlocked;
    }
    
    public override void InitWithIndex(int index)
    {
        // The index maps straight to the enum value.
        tankShellType = (TankShellType)index;
        
        name = index + tankShellType.ToString();

        tankShellNameLblLoz.key = tankShellType.ToString();

        unlocked = DataBaseController.IfTankShellUnlocked(tankShellType);
        lockSprite.SetActive(!unlocked);
        currentUsingSprite.SetActive(TankWorldBase.CurrentTankShell == tankShellType);

        // Loads the model from the shell resource path plus the enum name.
        var shellModel = TankWorldBase.InstantiateResourceAndSetRoot(ResourcePath.tankShellRoot+tankShellType, modelRoot);
        if (shellModel != null)
		{
			tankShellTrans = shellModel.transform;

			// Disabling the shell script and trail, and destroying the rigidbody, leave a static
			// display model.
			shellModel.GetComponent<BaseTankShell>().enabled = false;
			shellModel.GetComponentInChildren<TrailRenderer>().enabled = false;

            Rigidbody rb = shellModel.GetComponent<Rigidbody>();
            Destroy(rb);
            Collider col = shellModel.GetComponent<Collider>();
            // Moves the model so its collider's centre sits on modelRoot's position; the bounds
            // are read before the collider is destroyed.
            tankShellTrans.Translate(modelRoot.position - col.bounds.center);
            Destroy(col);

            // setting size
            modelBaseScale = modelRoot.localScale.x;
		}
    }

    public override void CheckCloseToCenter(float i)
    {
        centerIndex = i;

        float scale = 0;

        // From 0 to 1 the scale eases from 1 down to 0.5 (i 0 gives (1+1)*0.5 = 1, i 0.5 gives
        // 0.625). From 1 to 2 it holds at 0.5. From 2 to 2.3 it falls linearly to 0 (i 2.3 gives
        // 0.5 - 0.5 = 0), and beyond that the model is hidden.
        if (i <= 1)
        {
            float d = 1 - i;
            scale = (d * d + 1) * 0.5f;
        }
        else if (i <= 2)
        {
            scale = 0.5f;
        }
        else if (i <= 2.3f)
        { 
            float d = i - 2;
            scale = -5 * d / 3 + 0.5f;
        }
        else
        {
            scale = 0;
        }

        // Multiplies by the root scale recorded in InitWithIndex, which stays 0 if no model was
        // loaded.
        modelRoot.localScale = new Vector3(scale, scale, scale) * modelBaseScale;


        Color color = 

            // 从选中颜色变为黑色
            Color.Lerp(highLightColor, Color.black, centerIndex);

        // Keeps the existing alpha, so only the tint changes.
        color.a = bgSprite.color.a;
        bgSprite.color = color;
    }

    public override void OnWillBeCenter()
    {
        introduceController.IntroduceTankShell(tankShellType);
    }
    
    /// <summary>
    /// Locked shells are only introduced, not equipped.
    /// </summary>
    void OnClick()
    {
        if (unlocked)
        {
            TankWorldBase.CurrentTankShell = tankShellType;
        }
        
        introduceController.IntroduceTankShell(tankShellType);
    }

    public void OnCurrentTankShellChanged()
    {
        currentUsingSprite.gameObject.SetActive(TankWorldBase.CurrentTankShell == tankShellType);
    }

    /// <summary>
    /// The parameter shadows the field, hence the this qualifier.
    /// </summary>
    void OnTankShellUnlocked(TankShellType tankShellType)
    {
        if (tankShellType == this.tankShellType)
        {
            unlocked = true;
            lockSprite.gameObject.SetActive(false);
        }
    }
}
