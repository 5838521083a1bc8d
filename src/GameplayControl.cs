/*
 * Runs one play session. Each activation resets the player, UI, music and pooled objects, then two
 * seconds later StartGame sets the state to PLAYING and calls NextWave. NextWave advances
 * waveCount by game mode and then does one of three things: schedules StartWave, which spawns the
 * wave's enemies or stones from GameManager's data dictionaries through coroutines; creates a
 * boss; or flies the player off screen and shows the win popup. The score, time and endless-life
 * setters push every change straight to gameplayPopupControl. Timed steps run through Invoke and
 * coroutines, and OnDisable cancels both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class GameplayControl : MonoBehaviour
{
	public int endlessBossKilledCount = 0;
	public int enemyInRoundCount;
	public int stoneInRoundCount;
	GameObject enemyActiveParentObj;
	public GameObject loopBackgroundControl;
	public GameObject bPauseWorld;
	public GameObject bPauseUI;
	/// <summary>
	/// Counted down by Update each frame while it is above zero.
	/// </summary>
	float nextWaveRate;
	public GameObject warningEffect;
	public BossController mainBoss;
	public GameplayPopupControl gameplayPopupControl;
	public int waveCount;

	/// <summary>
	/// Set in Awake; CleanGamePlayScene reads mainBoss through it.
	/// </summary>
	public static GameplayControl instance;
	public int maxWave;
	public bool checkDrop;
	public float lastSpawnShipTime;
	public Player player;
	public PlayerController playerController;
	SafeInt _score;
	int _time;
	//- endless mode data:
	public int endlessModeWaveCount;//wave hien tai
	public int totalEnemyKilledInOneLevel;//so con Enemy ma nguoi choi diet duoc trong ca Level, không phải là wave
	/// <summary>
	/// Endless mode's pre-picked levelDefine indices, one per wave, so wave k uses entry k-1.
	/// </summary>
	List<int> listEndlessId = new List<int>();
	public GameObject enemyWarningLeft;
	public GameObject enemyWarningRight;
	public GameObject enemyWarningTop;
	public GameObject enemyWarningBottom;
	/// <summary>
	/// Backing field; the property setter also refreshes the life display.
	/// </summary>
	int _endlessModeLife;
	public int continuePlayLevel = 0;

	public int endlessModeLife
	{
		get { return _endlessModeLife; }
		set
		{
			_endlessModeLife = value;
			gameplayPopupControl.UpdateEndlessLife(value);
		}
	}
	/// <summary>
	/// The setter shows seconds as mm:ss, e.g. 125 gives m=2, s=5 and "02:05"; 6000 or more gives
	/// three minute digits.
	/// </summary>
	public int time
	{
		get { return _time; }
		set
		{
			_time = value;
			int m = value / 60;
			int s = value % 60;
			gameplayPopupControl.tTime.text = m.ToString("00") + ":" + s.ToString("00");
		}
	}

	public SafeInt score//Diem so ma player dat duoc
	{
		get { return _score; }
		set
		{
			_score = value;
			gameplayPopupControl.tScore.text = value.ToString();
		}
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// On the first activation OnEnable runs before Start, so this group can still be null when
	/// StartNewGame runs; StopMoveEnemyLoop and MoveEnemyLoop allow for that.
	/// </summary>
	void Start()
	{
		enemyActiveParentObj = PoolManager.GetGroup(true, "Enemy_Active_Group");
		Debug.Log("EnemyActiveobj la : " + enemyActiveParentObj.name);
	}

	void Update()
	{
		if (nextWaveRate > 0)
		{
			nextWaveRate -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Every activation restarts the game from scratch.
	/// </summary>
	void OnEnable()
	{
		StartNewGame();
	}

	/// <summary>
	/// Reused by CreateStarMoveEffect so no new vector is built on each call.
	/// </summary>
	Vector3 startStarMovePos = new Vector3(0, 0, 0);

	public void StartNewGame()
	{
		SUGame.Get<SUAdmob>().RequestInterstitial();
		if (HUDFPS.instance != null)
		{
			HUDFPS.ClearValue();
		}
		GameManager.isLevelShowRatePopup = false;
		continuePlayLevel = 0;
		player.tShieldPercent.gameObject.SetActive(false);
		player.shieldItem.SetActive(false);
		player.shieldRebirth.SetActive(false);
		player.shieldShip8.SetActive(false);

		// The star effect reschedules itself, so it keeps running until CancelInvoke.
		Invoke("CreateStarMoveEffect", 2f);
		totalEnemyKilledInOneLevel = 0;
		if (SoundManager.instance != null)
		{
			SoundManager.instance.StopSound();
			// Int Range gives 0..99, and <= 50 covers 51 of those values for PLAY_2.
			AudioClipType musicType = UnityEngine.Random.Range(0, 100) <= 50 ? AudioClipType.PLAY_2 : AudioClipType.PLAY_1;
			if (!SoundManager.instance.AS_MUSIC.isPlaying)
			{
				SoundManager.instance.PlayMusic(musicType);
			}
			else if (SoundManager.instance.AS_MUSIC.clip != SoundManager.instance.GetMusicClip(musicType))
			{
				SoundManager.instance.PlayMusic(musicType);
			}
		}

		// Without GameDefine the method stops here, after the music and shield reset and after the
		// star loop has been scheduled.
		if (GameDefine.instance == null)
		{
			return;
		}
		playerController.super = false;
		player.superPowerTime = 0;

		// Pools and bosses are cleared before score and time reset, so nothing from the last run
		// is still on screen.
		CleanGamePlayScene();

		score = new SafeInt(0);
		time = 0;

		// Undoes any slowed time scale left from a previous run.
		Time.timeScale = 1;

		player.btUseItemMissile.SetActive(false);
		player.btUseItemShield.SetActive(false);
		player.shipWings.SetActive(false);

		// Adds one to time each second until CancelInvoke runs.
		InvokeRepeating("TimeCount", 1, 1);

		GameDefine.instance.topBar.SetActive(false);
		GameDefine.instance.gameplayPauseButton.SetActive(true);
		waveCount = 0;
		waveCount = 0;
		// Campaign mode compares waveCount against this to decide between another wave and the
		// boss or win.
		maxWave = LoadGameData.LoadData(GameManager.currentLevel);
		player.playerCtrl.levelBull = 0;
		playerController.realLevelBull = 0;
		//change ship skin:
		player.indexSkin = 0;
		player.ChangePlayer(GameManager.startShipId);
		// A non-default start ship is a booster. One stored item is used up and saved, and the
		// start ship is reset so the next game uses the default.
		if (GameManager.startShipId != 0)
		{
			DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_USE_3_BOOSTERS, 1);
			AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_use_booster).completedValue++;

			//-trừ số item dùng ở awake ship sử dụng ở đây:
			GameManager.GetShipSaveInfo(GameManager.startShipId, GameManager.startShipSkin).itemCount--;
			GameManager.SaveData();
			GameManager.startShipId = 0;
			GameManager.startShipSkin = 0;
		}
		if (GameManager.currentGameMode == GameMode.ENDLESS)
		{
			endlessModeLife = 3;
			gameplayPopupControl.listEndlessModeLife[0].gameObject.SetActive(true);

			AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_play_endless).completedValue++;
			DailyQuestControl.IncreaseQuestValue(IDDailyQuest.ENDLESS_PLAY_2_TIME, 1);

			gameplayPopupControl.tLevelTitle.text = LanguageManager.GetText(LanguageKey.msg_wave);
			//Random 1 file prefab
			listEndlessId.Clear();
			// Pre-picks and loads data for waves 1 to 49. Random.Range on ints excludes the
			// maximum, so wave i picks one of four entries: i=1 gives 0..3, i=49 gives 192..195.
			// listLevelDefine therefore needs at least 196 entries.
			for (int i = 1; i < 50; i++)
			{
				int levelDefineIndex = UnityEngine.Random.Range((i - 1) * 4, i * 4);
				listEndlessId.Add(levelDefineIndex);
				LevelDefine.LevelDefineItem item = GameManager.levelDefine.listLevelDefine[levelDefineIndex];
				switch (item.dataFileType)
				{
					case LevelDefine.DataFileType.CONFIG:
						LoadGameData.LoadConfig(item.level, item.wave);
						break;
					case LevelDefine.DataFileType.ENEMY:
						LoadGameData.LoadEnemyData(item.level, item.wave);
						break;
					case LevelDefine.DataFileType.STONE:
						LoadGameData.LoadStoneData(item.level, item.wave);
						break;
				}
			}
		}
		else if (GameManager.currentGameMode == GameMode.CAMPAIGN)
		{
			gameplayPopupControl.listEndlessModeLife[0].gameObject.SetActive(false);

			gameplayPopupControl.tLevelTitle.text = LanguageManager.GetText(LanguageKey.title_level);
			gameplayPopupControl.tLevel.text = GameManager.currentLevel.ToString();
		}
		else if (GameManager.currentGameMode == GameMode.BOSS)
		{
			gameplayPopupControl.listEndlessModeLife[0].gameObject.SetActive(false);
			// Boss mode has no normal waves. The shown number is currentLevel/4, e.g. level 8
			// shows 2, and the weapon starts at full power.
			waveCount = 10;
			gameplayPopupControl.tLevelTitle.text = LanguageManager.GetText(LanguageKey.btn_boss) + " :";
			gameplayPopupControl.tLevel.text = (GameManager.currentLevel / 4).ToString();
			playerController.levelBull = playerController.maxPower;
		}
		endlessBossKilledCount = 0;

		// The player flies in from y -8 to -4 over two seconds, and StartGame fires as that move
		// ends.
		player.transform.position = new Vector3(0, -8, 0);
		player.gameObject.SetActive(true);
		player.transform.DOMove(new Vector3(0, -4, 0), 2);

		Invoke("StartGame", 2);
	}

	void CreateStarMoveEffect()
	{
		// Integer Range, so x is one of -4..3; the next star follows 0.05 to 0.2 seconds later.
		startStarMovePos.Set(UnityEngine.Random.Range(-4, 4), 6, 0);
		PoolManager.Spawn<StarMoveEffect>("StarMoveEffect", startStarMovePos, Quaternion.Euler(0, 0, 0), null);
		float waitTime = UnityEngine.Random.Range(0.05f, 0.2f);
		Invoke("CreateStarMoveEffect", waitTime);
	}

	void OnDisable()
	{
		CancelAllInvokeMethod();
		StopAllCoroutines();
	}

	public void CancelAllInvokeMethod()
	{
		CancelInvoke();
		StopAllCoroutines();
	}

	void TimeCount()
	{
		time += 1;
	}



	/// <summary>
	/// The state must be PLAYING before the first wave, because SpawnStone only counts down its
	/// delay in that state.
	/// </summary>
	void StartGame()
	{
		GameManager.gameState = GameState.PLAYING;
		NextWave();
	}

	/// <summary>
	/// Starts wave 1 of the given level directly, without the NextWave bookkeeping.
	/// </summary>
	public void StartLevel(int level)
	{
		waveCount = 1;
		StartCoroutine(StartWave(level, waveCount));
	}

	WaitForSeconds waitCreateEnemy = new WaitForSeconds(0.005f);

	/// <summary>
	/// Waits the enemy's start delay, then spawns it at y 30 and assigns its data before Fly, which
	/// uses it.
	/// </summary>
	IEnumerator SpawEnemy(EnemyObject eObj, float delay, float timeMoveLoop)
	{
		yield return new WaitForSeconds(delay);
		enemy = PoolManager.Spawn<Enemy>("Enemy", new Vector3(0, 30, 0), Quaternion.Euler(0, 0, 0), null);
		if (enemy != null)
		{
			enemy.eObj = eObj;
			enemy.Fly();
		}
	}

	/// <summary>
	/// Shared by all SpawEnemy coroutines, but each one uses it only in the step that assigns it.
	/// </summary>
	Enemy enemy;
	int waveSumData = 0;

	public IEnumerator StartWave(int level, int wave)
	{
		// Stops the previous wave's sway and recenters the group before the new enemies join it.
		CancelInvoke("MoveEnemyLoop");
		StopMoveEnemyLoop();
		//Đồng bộ thời gian để Stone và Enemy xuất hiện cùng lúc:
		if (GameManager.EnemyDataDict.ContainsKey(level) && GameManager.EnemyDataDict[level].ContainsKey(wave))
		{
			// Finds when the last enemy ends its entry move, delay plus duration. E.g. (delay 0,
			// move 2) and (delay 1.5, move 1) give max 2.5, so the group starts swaying 2.5 s in,
			// once every enemy is in place.
			float max = 0;
			for (int i = 0; i < GameManager.EnemyDataDict[level][wave].Count; i++)
			{
				EnemyObject item = GameManager.EnemyDataDict[level][wave][i];
				float totalTime = item.timeLoop - item.delayTimeStart;
				float flyTime = item.durationMove;
				float moveEndTime = flyTime + item.delayTimeStart;
				if (moveEndTime > max)
				{
					max = moveEndTime;
				}
			}
			Invoke("MoveEnemyLoop", max);
			enemyInRoundCount = GameManager.EnemyDataDict[level][wave].Count;
			yield return null;
		}

		if (GameManager.EnemyDataDict.ContainsKey(level) && GameManager.EnemyDataDict[level].ContainsKey(wave))
		{
			// Sorted in place in GameManager's shared data, by ascending start delay.
			GameManager.EnemyDataDict[level][wave].Sort((x, y) => x.delayTimeStart.CompareTo(y.delayTimeStart));
			waveSumData = GameManager.EnemyDataDict[level][wave].Count;
			for (int i = 0; i < waveSumData; i++)
			{
				EnemyObject item = GameManager.EnemyDataDict[level][wave][i];
				StartCoroutine(SpawEnemy(item, item.delayTimeStart, 1));
				//prepare to warning enemy move in:
				Vector3 posTemp = item.paths[0];
				if (posTemp.x < -6 && posTemp.y < 6 && posTemp.y > -6)
				{
					if (!enemyWarningLeft.activeInHierarchy)
					{
						enemyWarningLeft.SetActive(true);
					}
					enemyWarningLeft.transform.position = new Vector3(enemyWarningLeft.transform.position.x, posTemp.y, 0);
				}
				if (posTemp.x > 6 && posTemp.y < 6 && posTemp.y > -6)
				{
					if (!enemyWarningRight.activeInHierarchy)
					{
						enemyWarningRight.SetActive(true);
					}
					enemyWarningRight.transform.position = new Vector3(enemyWarningRight.transform.position.x, posTemp.y, 0);
				}
				if (posTemp.y < -6 && !enemyWarningBottom.activeInHierarchy)
				{
					enemyWarningBottom.SetActive(true);
				}
				if (posTemp.y > 6 && !enemyWarningTop.activeInHierarchy)
				{
					enemyWarningTop.SetActive(true);
				}
			}
		}
		else if ((!GameManager.EnemyDataDict.ContainsKey(level) && GameManager.StoneDataDict.ContainsKey(level) && GameManager.StoneDataDict[level].ContainsKey(wave)) || (GameManager.EnemyDataDict.ContainsKey(level) && !GameManager.EnemyDataDict[level].ContainsKey(wave) && GameManager.StoneDataDict.ContainsKey(level) && GameManager.StoneDataDict[level].ContainsKey(wave)))
		{
			List<StoneObject> listTemp = GameManager.StoneDataDict[level][wave];
			float rot = 0;
			if (GameManager.currentLevel == 25)
			{
				Debug.Log("Pos Spawn la : " + listTemp[0].posSpawn);
			}
			// All stones share one tilt from the first stone's x: left gives 30°, right gives
			// -30°, x of 0 gives none.
			if (listTemp[0].posSpawn.x < 0)
			{
				rot = 30;
			}
			else if (listTemp[0].posSpawn.x > 0)
			{
				rot = -30;
			}
			// The strongest stone sets the scale, e.g. hp 50 against a max of 200 gives a scale of
			// 0.25.
			float maxHp = 0;
			for (int i = 0; i < listTemp.Count; i++)
			{
				if (listTemp[i].hp > maxHp)
				{
					maxHp = listTemp[i].hp;
				}
			}
			stoneInRoundCount = listTemp.Count;
			for (int i = 0; i < listTemp.Count; i++)
			{
				if (GameManager.currentLevel == 25)
				{
					Debug.Log("Rot la  : " + rot);
				}
				int type = listTemp[i].type;
				StartCoroutine(SpawnStone(listTemp[i], rot, maxHp));
			}
		}
		else
		{
			// A wave with no data of either kind is skipped at once.
			NextWave();
		}
	}

	public void NextWave()
	{
		System.GC.Collect();
		switch (GameManager.currentGameMode)
		{
			case GameMode.CAMPAIGN:
				// waveCount is raised before the delayed StartWave() reads it, so the name shown
				// and the wave loaded match.
				if (waveCount < maxWave)
				{
					if (GameManager.currentGameMode == GameMode.CAMPAIGN)
					{
						DailyQuestControl.IncreaseQuestValue(IDDailyQuest.CAMPAIN_PASS_30_WAVE, 1);
						AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_pass_wave_campaign).completedValue++;
					}

					waveCount++;
					gameplayPopupControl.ShowWaveName(LanguageManager.GetText(LanguageKey.title_round) + " " + waveCount + "/" + maxWave);
					Invoke("StartWave", 2.5f);
				}
				else
				{
					if (GameManager.isBossLevel)
					{
						CreateBoss();
					}
					else if (GameManager.gameState == GameState.PLAYING)
					{
						DOTween.Kill("slowmotion", false);
						Time.timeScale = 1;
						// SetUpdate(true) runs the exit flight on unscaled time. It flies to y 10
						// over 2 s after a 1 s delay, then opens the win popup.
						player.transform.DOMove(new Vector3(player.transform.position.x, 10, 0), 2).SetDelay(1).SetUpdate(true).OnComplete(ShowWInPopup);
						GameManager.gameState = GameState.WIN;
					}

				}
				break;

			case GameMode.ENDLESS:
				waveCount++;
				gameplayPopupControl.tLevel.text = waveCount.ToString();
				//- tinh toan diem so dat duoc o wave endless cao nhat:
				if (waveCount > GameManager.dataSave.endlessHighestWave.GetValue())
				{//neu so wave dang dat duoc> higest wave => luu lai
					GameManager.dataSave.endlessHighestWave = new SafeInt(waveCount);
				}
				gameplayPopupControl.ShowWaveName(LanguageManager.GetText(LanguageKey.msg_wave) + " " + waveCount);
				// Every tenth endless wave is a boss wave.
				if (waveCount % 10 != 0)
				{
					//Random 1 file prefab
					if (waveCount < listEndlessId.Count)
					{
						int levelDefineIndex = listEndlessId[waveCount - 1];
						LevelDefine.LevelDefineItem item = GameManager.levelDefine.listLevelDefine[levelDefineIndex];
						StartCoroutine(StartWave(item.level, item.wave));
					}
					else
					{
						int levelDefineIndex = UnityEngine.Random.Range((waveCount - 1) * 4, waveCount * 4);
						LevelDefine.LevelDefineItem item = GameManager.levelDefine.listLevelDefine[levelDefineIndex];
						switch (item.dataFileType)
						{
							case LevelDefine.DataFileType.CONFIG:
								LoadGameData.LoadConfig(item.level, item.wave);
								break;
							case LevelDefine.DataFileType.ENEMY:
								LoadGameData.LoadEnemyData(item.level, item.wave);
								break;
							case LevelDefine.DataFileType.STONE:
								LoadGameData.LoadStoneData(item.level, item.wave);
								break;
						}
						StartCoroutine(StartWave(item.level, item.wave));
					}
				}
				else
				{
					CreateBoss();
				}
				break;
			case GameMode.BOSS:
				CreateBoss();
				break;
		}
	}

	public GameObject enemyCamObj;
	Stone stoneScr;

	void CreateBoss()
	{
		// Only one boss at a time; later calls do nothing while one exists.
		if (mainBoss != null)
		{
			return;
		}
		// Campaign and boss modes use currentLevel/4-1, e.g. level 8 gives boss 1. Endless uses
		// waveCount/10-1, e.g. wave 20 gives boss 1. An index outside the prefab list falls back
		// to the win sequence.
		int bossId = 0;
		if (GameManager.currentGameMode == GameMode.CAMPAIGN || GameManager.currentGameMode == GameMode.BOSS)
		{
			bossId = GameManager.currentLevel / 4 - 1;
		}
		else
		{
			bossId = waveCount / 10 - 1;
		}
		if (bossId < GameDefine.instance.listBossPrefap.Count && bossId >= 0)
		{
			GameObject go = Instantiate(GameDefine.instance.listBossPrefap[bossId], new Vector3(0, 10, 0), Quaternion.Euler(0, 0, 0));
			mainBoss = go.GetComponent<BossController>();
			mainBoss.bossId = bossId;
			warningEffect.SetActive(true);
			// Shakes the background for 3 s with strength 0.5 as the boss enters.
			loopBackgroundControl.transform.DOShakePosition(3f, 0.5f, UnityEngine.Random.Range(7, 9), 90, false, true);
		}
		else
		{
			DOTween.Kill("slowmotion", false);
			Time.timeScale = 1;
			player.transform.DOMove(new Vector3(player.transform.position.x, 10, 0), 2).SetDelay(1).SetUpdate(true).OnComplete(ShowWInPopup);
			GameManager.gameState = GameState.WIN;
		}
	}

	void ShowWInPopup()
	{
		Debug.Log("CurrentLevel : " + GameManager.currentLevel);
		// The rate popup can only appear on levels 4, 7 and 10, because && binds tighter than ||,
		// while rateStar is below 5. If it appears, the state is not set to WIN_POPUP here.
		if (GameManager.currentLevel <= 10 && GameManager.dataSave.rateStar < 5)
		{
			if (GameManager.currentLevel == 4 || ((GameManager.currentLevel - 4) % 3) == 0 && GameManager.currentLevel > 3)
			{
				if (!GameManager.rated)
				{
					PopupManager.instance.ShowPopup(PopupName.POPUP_RATE, 0.7f);
					GameManager.isLevelShowRatePopup = true;
				}
				else
				{
					GameManager.gameState = GameState.WIN_POPUP;
					gameplayPopupControl.ShowPopup();
				}
			}
			else
			{
				GameManager.gameState = GameState.WIN_POPUP;
				gameplayPopupControl.ShowPopup();
			}
		}
		else
		{
			GameManager.gameState = GameState.WIN_POPUP;
			gameplayPopupControl.ShowPopup();
		}
	}

	/// <summary>
	/// Parameterless overload, so NextWave can start it by name through Invoke.
	/// </summary>
	public void StartWave()
	{
		StartCoroutine(StartWave(GameManager.currentLevel, waveCount));
	}

	IEnumerator SpawnStone(StoneObject stoneObject, float rot, float maxHp)
	{
		// The delay only counts down while PLAYING, so pausing also holds back pending stones.
		float t = stoneObject.delayTime;
		while (t > 0f)
		{
			if (GameManager.gameState == GameState.PLAYING)
			{
				t -= Time.deltaTime;
			}
			yield return null;
		}
		stoneScr = PoolManager.Spawn<Stone>("Stone", new Vector3(10, 10, 10), Quaternion.Euler(0, 0, 0), null);
		// A y of 0 puts the stone at y 9; any other y spawns it 3 units above the stored value.
		if (stoneObject.y != 0)
		{
			stoneScr.transform.position = new Vector3(stoneObject.x, stoneObject.y + 3, 0);
		}
		else
		{
			stoneScr.transform.position = new Vector3(stoneObject.x, 9, 0);
		}
		stoneScr.transform.rotation = Quaternion.Euler(0, 0, rot);
		stoneScr.stoneObj = stoneObject;
		float scale = stoneObject.hp / maxHp;
		stoneScr.transform.localScale = new Vector3(scale, scale, 1);
	}

	void Test()
	{
		List<EnemyObject> listTemp = GameManager.EnemyDataDict[1][3];
		for (int i = 0; i < listTemp.Count; i++)
		{
			Enemy item = PoolManager.Spawn<Enemy>("Enemy", new Vector3(10, 10, 10), Quaternion.Euler(0, 0, 0), null);
			item.eObj = listTemp[i];
			item.Fly();
		}
	}

	/// <summary>
	/// Removes the tracked boss and anything tagged Boss, empties every gameplay pool and hides
	/// both boss HP bars.
	/// </summary>
	public void CleanGamePlayScene()
	{
		if (instance.mainBoss != null)
		{
			Destroy(instance.mainBoss.gameObject);
		}
		GameObject[] bossClone = GameObject.FindGameObjectsWithTag("Boss");
		if (bossClone.Length > 0)
		{
			for (int i = 0; i < bossClone.Length; i++)
			{
				Destroy(bossClone[i]);
			}
		}
		PoolManager.ClearAll<Stone>();
		PoolManager.ClearAll<Enemy>();
		PoolManager.ClearAll<BulletController>();
		PoolManager.ClearAll<EnemyClearEffect>();
		PoolManager.ClearAll<BonusController>();
		PoolManager.ClearAll<EnemyBullet>();
		PoolManager.ClearAll<BossBullet>();
		PoolManager.ClearAll<BullShield9>();
		GameDefine.instance.bossHpBar.gameObject.SetActive(false);
		GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
	}

	/// <summary>
	/// Kills the group's tweens and puts its x back to 0, keeping y and z.
	/// </summary>
	void StopMoveEnemyLoop()
	{
		if (enemyActiveParentObj != null)
		{
			enemyActiveParentObj.transform.DOKill();
			Vector3 _pos = enemyActiveParentObj.transform.position;
			_pos.x = 0;
			enemyActiveParentObj.transform.position = _pos;
		}
	}

	/// <summary>
	/// Moves the group to x -0.5 over 1 s. It then sways between -0.5 and 0.5, 2 s each way, on
	/// scaled time, so it stops while timeScale is 0.
	/// </summary>
	void MoveEnemyLoop()
	{
		float _duration = 2f;
		float x1 = -0.5f;
		float x2 = 0.5f;
		if (enemyActiveParentObj == null)
		{
			enemyActiveParentObj = PoolManager.GetGroup(true, "Enemy_Active_Group");
		}
		enemyActiveParentObj.transform.DOLocalMoveX(x1, _duration / 2).OnComplete(() =>
		{
			enemyActiveParentObj.transform.DOLocalMoveX(x2, _duration).SetEase(Ease.Linear).SetLoops(9999, LoopType.Yoyo).SetUpdate(false);
		});
	}
}
