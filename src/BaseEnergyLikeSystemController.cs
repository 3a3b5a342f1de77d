/*
 * Keeps a regenerating count, capped at TotalEnergyCount, that grows by one for each
 * OneEnergyCDTime seconds and is spent through ConsumeOnce. Awake restores the count and the
 * progress toward the next point from DataBaseController, adding the seconds since the app last
 * exited, and SaveDataOnPauseOrQuite writes both back on pause or quit. Update turns elapsed real
 * time into whole points, and otherwise reports the fraction done and the seconds left through the
 * delegates. startUpdateTime is the shared anchor: elapsed progress is realtimeSinceStartup minus
 * it.
 */
using UnityEngine;

public abstract class BaseEnergyLikeSystemController : TankWorldBase 
{
	public delegate void OnEnergyCountChanged(int c);
	public delegate void OnUpdateEnergyPercent(float percent);
	public delegate void OnUpdateEnergyTimeRemain(float timeRemain);
	
	public OnEnergyCountChanged onEnergyCountChanged;
	public OnUpdateEnergyPercent onUpdateEnergyPercent;
	public OnUpdateEnergyTimeRemain onUpdateEnergyTimeRemain;
	
	public bool IsCDing
	{
		get
		{
			return CurrentEnergyCount < TotalEnergyCount;
		}
	}
	
	public int CurrentEnergyCount
	{
		set
		{
			int v = value;
			// Only the upper bound is clamped; ConsumeOnce checks for a positive count before
			// decrementing.
			if( v > TotalEnergyCount )
			{
				v = TotalEnergyCount;
			}
			// Listeners fire only on a real change, so setting the same value twice raises one
			// event.
			if( currentEnergyCount != v )
			{
				currentEnergyCount = v;
				if( onEnergyCountChanged != null )
				{
					onEnergyCountChanged( value );
				}
			}
			
		}
		get
		{
			return currentEnergyCount;
		}
	}
	
	private int currentEnergyCount = 6;
	
	public abstract int TotalEnergyCount{ get; }
	public abstract float OneEnergyCDTime{ get; }
	protected abstract string Name();
	
	private float startUpdateTime;
	private float timePassedWhileQuit;
	
	protected virtual void Awake() 
	{
		DontDestroyOnLoad( gameObject );
		
		CurrentEnergyCount = DataBaseController.GetEnergylikeCount( Name() );
		// -1 is what a name with no saved count reads as, so it is seeded with the full total.
		if( CurrentEnergyCount == -1 )
		{
			DataBaseController.SetEnergyLikeCount( Name(), TotalEnergyCount );
			CurrentEnergyCount = TotalEnergyCount;
		}
		// Carried-over progress is offline seconds plus the progress saved at exit. The anchor is
		// placed that far before time zero so that Update counts it as already elapsed; for
		// example, 30 s offline plus 20 s saved gives an anchor of -50.
		timePassedWhileQuit = DataBaseController.GetSecondSinceExit() + DataBaseController.GetEnergyLikeTimeRemaining( Name() );
		startUpdateTime = -timePassedWhileQuit;
		
		SystemEventController.onApplicationPause += SaveDataOnPauseOrQuite;
		SystemEventController.onApplicationQuit += SaveDataOnPauseOrQuite;
	}
	
	void Update()
	{
		if( CurrentEnergyCount < TotalEnergyCount )
		{
			float passed = Time.realtimeSinceStartup - startUpdateTime;
			if( passed >= OneEnergyCDTime )
			{
				// Several points can be earned in one frame after a long absence, and the
				// remainder carries over. With a cooldown of 60 and 130 passed, two points are
				// added and the anchor moves to now minus 10, unless the cap stops the loop first.
				while( passed >= OneEnergyCDTime )
				{
					passed -= OneEnergyCDTime;
					CurrentEnergyCount ++;
					
					if( CurrentEnergyCount >= TotalEnergyCount )
					{
						break;
					}
				}
				startUpdateTime = Time.realtimeSinceStartup - passed;
			}
			else
			{
				if( onUpdateEnergyPercent != null )
				{
					onUpdateEnergyPercent( passed / OneEnergyCDTime );
				}
				if( onUpdateEnergyTimeRemain != null )
				{
					onUpdateEnergyTimeRemain( OneEnergyCDTime - passed );
				}
			}
		}
	}
	
	void OnDisable()
	{
		SystemEventController.onApplicationPause -= SaveDataOnPauseOrQuite;
		SystemEventController.onApplicationQuit -= SaveDataOnPauseOrQuite;
	}
	
	public virtual bool ConsumeOnce()
	{
		if( CurrentEnergyCount > 0 )
		{
			if( CurrentEnergyCount == TotalEnergyCount )
			{
				// At full count no cooldown was running, so the anchor restarts now; otherwise the
				// running cooldown is kept.
				startUpdateTime = Time.realtimeSinceStartup;
			}
			CurrentEnergyCount --;
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private void SaveDataOnPauseOrQuite()
	{
		// Stores elapsed progress toward the next point, not the time left.
		DataBaseController.SetEnergyLikeTimeRemaining( Name(), Time.realtimeSinceStartup - startUpdateTime );
		DataBaseController.SetEnergyLikeCount( Name(), CurrentEnergyCount );
	}
}
