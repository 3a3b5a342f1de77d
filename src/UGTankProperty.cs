/*
 * Bar display of one property level for the current tank. The front bar shows the level and the
 * background bar previews the next one. A static array shared by all instances caches each
 * property's level; it is filled on the first enable and on every tank change, and kept current by
 * property-change events. Its minimum limits the preview here and upgrades in
 * PurchaseUpGradeButton. While the front width tweens, Update recolours the bar from red through
 * yellow to green by its fill.
 */
using UnityEngine;

public class UGTankProperty : BasePlayTween 
{
	public TankProperty tankProperty;
	public UILabel propertyLabel;
	public UISprite gradeBarFront;
	public UISprite gradeBarBg;
	public UISprite gradeBarBack;
	public TweenWidth tweenWidth;
	public TweenWidth bgTweenWidth;

	/// <summary>
	/// The colour stops are spread evenly over the fill ratio.
	/// </summary>
	public Color[] colors = new Color[] {Color.red, Color.yellow, Color.green};

	/// <summary>
	/// Null until the first Refresh, so that call always updates the skill label.
	/// </summary>
	TankType? tankType;
	int currentLevel;
	
	#region property level consistency

	static bool levelsUpgrade = false;

	/// <summary>
	/// Indexed by TankProperty value and sized 7, so property values must stay below 7.
	/// </summary>
	static int[] propertyLevels = new int[7];

	#endregion
    
	void OnEnable()
	{
		// Fills the shared cache only on the first enable of any instance.
		UpgradeProperties(false);
		Refresh();
		DataBaseController.onTankPropertyChanged += OnTankPropertyChanged;
		DataBaseController.onCurrentTankChanged += OnCurrentTankChanged;
	}

	void OnDisable()
	{
		DataBaseController.onTankPropertyChanged -= OnTankPropertyChanged;
		DataBaseController.onCurrentTankChanged -= OnCurrentTankChanged;
	}
    
    protected override void Update()
    {
		base.Update();
        
		if (tweenWidth.enabled)
		{
			// The ratio of the front width to the back width drives the colour.
			SetColor((float)gradeBarFront.width/(float)gradeBarBack.width);
		}
    }
	
	public void Refresh()
	{
		bool updateLabel = false;
		
		if (tankType != TankWorldBase.CurrentTank)
		{
			tankType = TankWorldBase.CurrentTank;
			updateLabel = true;
		}
		
		if (updateLabel)
		{
			// Skill properties get tank-specific names, such as the tank name followed by
			// FirstSkillName.
			if (tankProperty == TankProperty.Skill1Level)
			{
				UILocalize localize = propertyLabel.GetComponent<UILocalize>();
				localize.Key = tankType+"FirstSkillName";
			}
			else if (tankProperty == TankProperty.Skill2Level)
			{
				UILocalize localize = propertyLabel.GetComponent<UILocalize>();
				localize.Key = tankType+"SecondSkillName";
			}
		}
		
		// tankType always holds a value here after the check above.
		int level = DataBaseController.GetTankPropertyLevel(tankType.Value, tankProperty);
		
		currentLevel = level;

        UpgradeSprite(currentLevel);
	}

    public void OnPropertyBarAniFinished()
    {
        SetColor((float)gradeBarFront.width / (float)gradeBarBack.width);
    }

	protected void OnTankPropertyChanged(TankType tankType, TankProperty tankProperty, int propertyLevel)
	{
		if (tankType == TankWorldBase.CurrentTank)
		{
			// Updates the shared cache before redrawing, so the minimum reflects the change.
			propertyLevels[(int)tankProperty] = propertyLevel;
			Refresh();
		}
	}
	
	protected void OnCurrentTankChanged()
	{
		// Forces a reload for the new tank, bypassing the once-only guard.
		UpgradeProperties(true);
		Refresh();
	}
	
	void UpgradeSprite(int l)
	{
		// The usable width is the back width minus the height difference between the back and
		// front sprites; a back 200 wide and 30 high with a front 20 high gives 190.
		int bgWidth = gradeBarBack.width - (gradeBarBack.height - gradeBarFront.height);
		
		// Proportional to level over the maximum: level 3 with a maximum of 10 on width 190 gives
		// 57.
		float toWidth = ((float)l/TankWorldBase.TANKPTY_MAX_LEVEL) * bgWidth;
		
		tweenWidth.from = gradeBarFront.width;
		tweenWidth.to = (int)toWidth;
		tweenWidth.ResetToBeginning();
		
		bgTweenWidth.from = gradeBarBg.width;
		// The background previews the next level, (l+1)/max of the width.
		bgTweenWidth.to = (int)( (float)(l+1)/TankWorldBase.TANKPTY_MAX_LEVEL * bgWidth );
        
        //FIXBUG：防止（超过灰色槽导致超出范围）
        if (bgTweenWidth.to > bgWidth)
        {
            bgTweenWidth.to = bgWidth;
        }
        
		bgTweenWidth.ResetToBeginning();

		// A property above the lowest level gets no preview, and the background matches the front.
		if (currentLevel > GetMinPropertylevel())
		{
			bgTweenWidth.to = (int)toWidth;
		}

		// Adds 14 after the clamp, so the background can reach up to bgWidth + 14.
		bgTweenWidth.to += 14;
		
		PlayTween(true);
	}
	
	void SetColor(float percent)
	{
		// Maps the fill onto the colour stops: with three colours, 0.75 becomes 1.5, lerping
		// halfway from yellow to green.
		percent *= colors.Length - 1;
		int i = Mathf.FloorToInt(percent);

		Color currentColor = colors[0];

		// A negative fill keeps the first colour.
		if (i >= 0)
		{
			if (i+1 < colors.Length)
			{
				float tP = percent-i;
				currentColor = Color.Lerp(colors[i], colors[i+1], tP);
			}
			else if(i < colors.Length)
			{
                currentColor = colors[i];
			}
			else
			{
                currentColor = colors[colors.Length-1];
			}
		}


		// Keeps the bar's alpha, so only the tint changes.
		currentColor.a = gradeBarFront.color.a;

		gradeBarFront.color = currentColor;
	}

	/// <summary>
	/// Lowest cached level across all properties, read by PurchaseUpGradeButton too.
	/// </summary>
	public static int GetMinPropertylevel()
	{
		int minLevel = propertyLevels[0];
		
		for (int i = 1; i < propertyLevels.Length; i++)
		{
			if (propertyLevels[i] < minLevel)
			{
				minLevel = propertyLevels[i];
			}
		}
		return minLevel;
	}
	
	private static void UpgradeProperties(bool forceUpgrade)
	{
		// Calls without force run only once, because the static flag lasts for the whole run.
		if (!forceUpgrade)
		{
			if (levelsUpgrade) {return;}
			levelsUpgrade = true;
		}

		var type = typeof(TankProperty);
		string[] typeStrings = System.Enum.GetNames(type);

		foreach (var s in typeStrings)
		{
			TankProperty tankProperty = (TankProperty)System.Enum.Parse(type, s);
			
			int level = DataBaseController.GetTankPropertyLevel(TankWorldBase.CurrentTank, tankProperty);
			propertyLevels[(int)tankProperty] = level; 
		}
	}
}
