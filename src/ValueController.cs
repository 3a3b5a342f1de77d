/*
 * Static formulas for level rewards, upgrade prices and tank stats. Health and damage double per
 * tier, while armor and pierce grow by 20 per tier. The test helpers print stats. Enemy levels map
 * to tiers through thresholds l0 to l4. How far a level is into its tier decides whether armor,
 * damage and pierce use the current tier or the one below.
 */
using UnityEngine;

public class ValueController : MonoBehaviour
{
		#region 关卡等级数据
		static int l0; 
		static int l1 = 2;
		static int l2 = 5;
		static int l3 = 9;
		static int l4 = 13;
		#endregion
		

		public static int GetLevelBonus (int level)
		{
				// 150 × 1.2^level, truncated, so level 3 gives 259.
				return (int)(150 * Mathf.Pow (1.2f, level));
		}

		public static int GetTankPropertyLevelPrice(int level)
		{
			// Doubles per level, so level 3 costs 800.
			return (int)(100 * Mathf.Pow (2f, level));
		}

		#region enemy value
		public static int GetEnemyTankHealth (EnemyTankType type, int i)
		{
		// Tier multiplier is 2^i; tier 2 gives an E2 280 × 4 = 1120 health.
		var po = (int)Mathf.Pow (2, i);
				switch (type) {
				case EnemyTankType.E1:
					case EnemyTankType.E1Water:
						return 140 * po;

				case EnemyTankType.E2:
						return 280 * po;
				case EnemyTankType.E3:
						return 140 * po;
				case EnemyTankType.E4:
						return 140 * po;
				case EnemyTankType.E5:
						return 140 * po;
				}

				// Enemy types not listed fall back to 95.
				return 95;
		}

		public static int GetEnemyTankArmor (EnemyTankType type, int i)
		{
				return 20 * i;
		}

		public static int GetEnemyTankDamage (EnemyTankType type, int i)
		{
		var po = (int)Mathf.Pow (2, i);
				switch (type) {
				case EnemyTankType.E1:
					case EnemyTankType.E1Water:
						return 100 * po;
				case EnemyTankType.E2:
						return 100 * po;
				case EnemyTankType.E3:
						return 500 * po;
				case EnemyTankType.E4:
						return 100 * po;
				case EnemyTankType.E5:
						return 500 * po;
				}
				return 95;
		}

		public static int GetEnemyTankArmorPierce (EnemyTankType type, int i)
		{
				return 20 * i;

		}
		#endregion

		#region player value
		public static int GetPlayerTankHealth (TankType tankType, int i)
		{
				var po = (int)Mathf.Pow (2, i);
				return 225 * po;
		}

		public static int GetPlayerTankArmor (TankType tankType, int i)
		{		
				return 20 * i;
		}

		public static float GetPlayerTankSpeed (TankType tankType, int i)
		{
				// Grows linearly, so level 5 gives 4.3.
				return  3.8f + 0.1f * i;
		}

		public static int GetPlayerTankDamage (TankType tankType, int i)
		{
				var po = (int)Mathf.Pow (2, i);
				return 100 * po;
		}

		public static int GetPlayerTankArmorPierce (TankType tankType, int i)
		{
				return 20 * i;
		}
		#endregion

		#region test
		public static void TestEnemyTankValue (int level, EnemyTankType enemyTankType)
		{
				int testMinLevel;
				int i = 0;
				// Thresholds pick the tier: level 10 is at or above l3 = 9, so it is tier 3 with
				// base level 9.
				if (level >= l4) {
						testMinLevel = l4;
						i = 4;
				} else if (level >= l3) {
						testMinLevel = l3;
						i = 3;
				} else if (level >= l2) {
						testMinLevel = l2;
						i = 2;
				} else if (level >= l1) {
						testMinLevel = l1;
						i = 1;
				} else {
						testMinLevel = l0;
				}
				// artiLevel counts levels into the tier, capped at 2; level 10 gives 1.
				int artiLevel = Mathf.Clamp (level - testMinLevel, 0, 2);
				{
						var health = GetEnemyTankHealth (enemyTankType, i);
			
						// Armor uses the current tier from the second level of a tier onward,
						// otherwise the tier below, floored at 0.
						var j = artiLevel > 0 ? i : i - 1;
						if (j < 0) {
								j = 0;
						}
						var armor = GetEnemyTankArmor (enemyTankType, j); 

						// Damage and pierce reach the current tier only from the third level
						// onward. Level 10 still uses tier 2, so an E1 gets 100 × 4 = 400 damage.
						var k = artiLevel > 1 ? i : i - 1;
						if (k < 0) {
								k = 0;
						}
						var damage = GetEnemyTankDamage (enemyTankType, k);

						var armorPierce = GetEnemyTankArmorPierce (enemyTankType, k);

						string info = "Level:" + level + ", EnemyTanktype:" + enemyTankType.ToString() + ",health:" + health + ",armor:" + armor + ",damage:" + damage + ",armorPierce:" + armorPierce;
						print (info);

				}
		}

		public static void TestPlayerTankValue ()
		{
				// Prints FireTank stats for levels 0 through 7.
				for (int i = 0, imax = 8; i < imax; i++) {
						var health = GetPlayerTankHealth (TankType.FireTank, i);
						var armor = GetPlayerTankArmor (TankType.FireTank, i);
						var speed = GetPlayerTankSpeed (TankType.FireTank, i);
						var damage = GetPlayerTankDamage (TankType.FireTank, i);
						var armorPierce = GetPlayerTankArmorPierce (TankType.FireTank, i);
						var info = "level:" + i + " health:" + health + " armor:" + armor
               				 + " speed:" + speed + " damage:" + damage
               				 + " armorPierce:" + armorPierce;
						print (info);
				}
		}
		#endregion
}
