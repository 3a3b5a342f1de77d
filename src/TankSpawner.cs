/*
 * Spawns the player tank and waves of enemy tanks at random places. It tracks which spawn place
 * holds a living enemy. In a random scene, only the spawner whose index matches the one picked in
 * StaticInit survives, and it sets the difficulty from the player's experience with the chosen
 * tank. Any other scene runs infinity rules: an unlimited total, with the difficulty raised on
 * every refill. Whenever one enemy or none is left, Update spawns a new batch capped by the number
 * allowed at once and the number remaining. The spawner destroys itself once the remaining total
 * reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankSpawner : TankWorldBase {

	public int spawnerIndex;
	public GameObject playerTankPrefab;
	public Transform playerTankSpawnPlace;
	public GameObject[] enemyTankPrefabs;
	public Transform[] enemyTankSpawnPlaces;
	public GameObject randomSceneRoot;

	/// <summary>
	/// One entry per spawn place, in the same order as enemyTankSpawnPlaces; tank is null while the
	/// place is free.
	/// </summary>
	List<PlaceAndTank> enemyTanksList;
	public struct PlaceAndTank {
		public Transform place;
		public BaseTankBody tank;
	}

	/// <summary>
	/// Static, so the value picked by StaticInit before the scene loads decides which spawner Init
	/// keeps.
	/// </summary>
	static int activateSpawnerIndex = 1;
	static TankType currentTankType;
	public static int maxEnemyTanksAtSameTime = 3;
	public static int totalCountOfEnemyTank = 10;
	/// <summary>
	/// Starts at -1 so the first SetInfinityHardness call makes the wave 0.
	/// </summary>
	static int infinityWave = -1;

	void Awake() {
		Init();
	}

	void Update() {
		int enemyTankCount = 0;
		foreach (PlaceAndTank tank in enemyTanksList) {
			// A destroyed Unity object compares equal to null, so dead tanks stop counting here.
			if (tank.tank != null) {
				++enemyTankCount;
			}
		}
		if (enemyTankCount <= 1) {
			int spawnCount;
			if (BaseSceneController.GetSceneType() == SceneType.InfinityScene) {
				SetInfinityHardness();
				spawnCount = 6;
			} else {
				spawnCount = 3;
			}
			// Caps the batch by the number allowed at once. With a maximum of 4 and 1 tank alive,
			// a batch of 6 becomes 3.
			if (spawnCount + enemyTankCount > maxEnemyTanksAtSameTime) {
				spawnCount = maxEnemyTanksAtSameTime - enemyTankCount;
			}
			// Caps the batch by the number remaining. With 2 remaining, a batch of 3 becomes 2.
			if (totalCountOfEnemyTank < spawnCount) {
				spawnCount = totalCountOfEnemyTank;
			}
			totalCountOfEnemyTank -= spawnCount;
			SpawnEnemyTank(spawnCount);
			if (totalCountOfEnemyTank <= 0) {
				// Only the spawner is removed; tanks already spawned keep fighting.
				Destroy(gameObject);
			}
		}
	}

	public void Init() {
		if (BaseSceneController.GetSceneType() == SceneType.RandomScene) {
			if (activateSpawnerIndex != spawnerIndex) {
				Destroy(gameObject);
				Destroy(randomSceneRoot);
				return;
			}
			else if (activateSpawnerIndex == spawnerIndex) {
				int level = TankExperienceController.GetPlayerExperienceOfTank(currentTankType);
				SetRandomHardnessByLevel(level);
			}
		} else {
			// int.MaxValue acts as an unlimited total, so infinity mode never runs out of tanks.
			totalCountOfEnemyTank = int.MaxValue;
			infinityWave = -1;
			SetInfinityHardness();
		}
		SpawnPlayerTank();

		enemyTanksList = new List<PlaceAndTank>(enemyTankSpawnPlaces.Length);
		for (int i = 0; i < enemyTankSpawnPlaces.Length; i++) {
			PlaceAndTank placeAndTank;
			placeAndTank.place = enemyTankSpawnPlaces[i];
			placeAndTank.tank = null;
			enemyTanksList.Add(placeAndTank);
		}
		// The first batch is the full number allowed at once. At level 0 that is 3 of 8, leaving
		// 5.
		int firstSpawn = maxEnemyTanksAtSameTime;
		totalCountOfEnemyTank -= firstSpawn;
		SpawnEnemyTank(firstSpawn);
	}

	public void SpawnPlayerTank() {
		Vector3 spawnPos = GetSpawnPosByTransform(playerTankSpawnPlace);
		GameObject player = InstantiateAndSetRoot(playerTankPrefab, GetPlayerTankSpawnRoot());
		player.transform.position = spawnPos;
	}

	public void SpawnEnemyTank(int spawnCount) {
		for (int i = 0; i < spawnCount; ++i) {
			// Starts at a random place and steps forward, wrapping at the end, until it finds a
			// free place. With 4 places, a start of 2 and places 2 and 3 taken, it settles on 0.
			// If every place is taken it stops back at the start and uses that place.
			int sRandomIndex = Random.Range(0, enemyTankSpawnPlaces.Length);
			int cIndex = sRandomIndex;

			while (enemyTanksList[cIndex].tank != null) {
				++cIndex;
				if (cIndex == enemyTanksList.Count) {
					cIndex = 0;
				}
				if (cIndex == sRandomIndex) {
					break;
				}
			}
			// The prefab index wraps once: with 3 prefabs, spawn 3 uses prefab 0 and spawn 4 uses
			// prefab 1.
			GameObject enemy = InstantiateAndSetRoot(enemyTankPrefabs[i >= enemyTankPrefabs.Length ? i - enemyTankPrefabs.Length : i], GetEnemyTankSpawnRoot());
			enemy.transform.position = GetSpawnPosByTransform(enemyTankSpawnPlaces[cIndex]);
			enemy.transform.rotation = Quaternion.Euler(new Vector3(0, Random.Range(0f, 360f), 0));
			// The list returns a copy of the struct, so the changed copy has to be written back
			// into the list.
			var t = enemyTanksList[cIndex];
			t.tank = enemy.GetComponent<BaseTankBody>();
			enemyTanksList[cIndex] = t;
		}
	}

	Vector3 GetSpawnPosByTransform(Transform cacheT) {
		// Goes down through random children until it reaches a leaf. A place with two child groups
		// picks one group, then one child inside it.
		while(cacheT.childCount > 0) {
			cacheT = cacheT.GetChild(Random.Range(0, cacheT.childCount));
		}
		Vector3 spawnPos = Vector3.zero;
		SpawnSpace space = cacheT.GetComponent<SpawnSpace>();
		if (space != null) {
			spawnPos = space.GetRandomPosition();
		} else {
			spawnPos = cacheT.position;
		}
		return spawnPos;
	}

	public static void StaticInit(TankType tankType) {
		// The int maximum is exclusive, so the index is 0 to 3.
		activateSpawnerIndex = Random.Range(0, 4);
		currentTankType = tankType;
	}

	/// <summary>
	/// Levels 0 to 5 set how many tanks may be alive at once, the total and the enemy level; any
	/// other level leaves the earlier values in place.
	/// </summary>
	public static void SetRandomHardnessByLevel(int l) {
		switch (l) {
			case 0:
				maxEnemyTanksAtSameTime = 3;
				totalCountOfEnemyTank = 8;
				EnemyTankPropertyTable.randomModeTankLevel = 0;
				break;
			case 1:
				maxEnemyTanksAtSameTime = 4;
				totalCountOfEnemyTank = 10;
				EnemyTankPropertyTable.randomModeTankLevel = 0;
				break;
			case 2:
				maxEnemyTanksAtSameTime = 4;
				totalCountOfEnemyTank = 10;
				EnemyTankPropertyTable.randomModeTankLevel = 1;
				break;
			case 3:
				maxEnemyTanksAtSameTime = 5;
				totalCountOfEnemyTank = 12;
				EnemyTankPropertyTable.randomModeTankLevel = 1;
				break;
			case 4:
				maxEnemyTanksAtSameTime = 5;
				totalCountOfEnemyTank = 12;
				EnemyTankPropertyTable.randomModeTankLevel = 2;
				break;
			case 5:
				maxEnemyTanksAtSameTime = 5;
				totalCountOfEnemyTank = 14;
				EnemyTankPropertyTable.randomModeTankLevel = 2;
				break;
		}
	}

	public static void SetInfinityHardness() {
		++infinityWave;
		// Waves 0 to 2 allow 2 tanks at once, wave 4 allows 4, and wave 6 and later allow 6. The
		// enemy level is (wave + 1) / 2, so wave 3 gives level 2.
		maxEnemyTanksAtSameTime = Mathf.Clamp(infinityWave, 2, 6);
		EnemyTankPropertyTable.infinityModeTankLevel = (infinityWave + 1) / 2;
		print("infinity mode tank level: " + ((infinityWave + 1) / 5));
	}

}
