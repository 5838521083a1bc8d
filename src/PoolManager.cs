/*
 * Keeps pools of pre-made game objects, one per component type, and also handles the Escape key.
 * Start builds each pool through SpawnGameObject, which parks the instances under an idle group
 * and records them in ObjectDict. Spawn takes an idle instance, activates it and moves it under
 * the type's active group. Clear sends one back, and ClearAll or ClearAllPoolObject send back
 * every active one. The shared state lives in static fields reached through instance, so Awake and
 * Start must both have run before Spawn or Clear is used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using System.Reflection;

public class PoolManager : MonoBehaviour
{
    public Text tTest;
    public static PoolManager instance;
    /// <summary>
    /// Idle instances for each type-name key. A list shrinks as Spawn takes from it and grows as
    /// Clear returns to it.
    /// </summary>
    public static Dictionary<string, List<Component>> ObjectDict;
    /// <summary>
    /// Starting pool size for each key, which Clear uses to tell when every instance is idle again.
    /// </summary>
    public static Dictionary<string, int> ObjectMaxDict;
    public static  Component scr;
    GameObject PoolGroup;
    List<Component> idleList;
    /// <summary>
    /// The group lists and name lists are parallel: SpawnGameObject appends to both at once, so the
    /// name at index j belongs to the group at index j.
    /// </summary>
    public static List<GameObject> listActiveGroup;
    public static List<string> listActiveGroupName;
    public static List<string> listInactiveGroupName;
    public static List<GameObject> listInActiveGroup;
    List<EnemyBullet> listAllEnemyBullet = new List<EnemyBullet>();
	string textTest = string.Empty;
    string key;
    GameObject groupToClear;
    bool isLast;
    List<Component> listComponentInDic;
    List<Component> listActiveComponent = new List<Component>();
	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}
   
    /// <summary>
    /// Searches the parallel lists in order for a group with exactly this name and returns null
    /// when none matches.
    /// </summary>
    public static GameObject GetGroup(bool isActive,string groupName)
    {
        if (isActive) {
            for (int count = listActiveGroup.Count, j = 0; j < count; j++) {
                if (string.Equals(listActiveGroupName[j], groupName)) {
                    return listActiveGroup[j];
                }
            }
        } else {
            for (int count = listInActiveGroup.Count, j = 0; j < count; j++) {
                if (string.Equals(listInactiveGroupName[j], groupName)) {
                    return listInActiveGroup[j];
                }
            }
        }
        return null;
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape does nothing while GameManager blocks the back button.
            if (!GameManager.canClickBackButton) {
                return;
            }
            Debug.Log("ESC pressed " + GameManager.gameState.ToString());
            // Escape pauses while playing, resumes while paused, moves from the save-me prompt to
            // the lose popup, and otherwise steps back through the top bar.
            if (GameManager.gameState == GameState.PLAYING) {
				Debug.Log("Pause");
                GameplayPopupControl.instance.PauseGamePlay();
            } else if (GameManager.gameState == GameState.PAUSING) {
                // Same steps as PopupPause.Resume without the click sound: time restarts, the
                // pause button returns, and the top bar and pause popup close.
                Time.timeScale = 1;
                GameManager.gameState = GameState.PLAYING;
                GameDefine.instance.gameplayPauseButton.SetActive(true);
                GameDefine.instance.topBar.SetActive(false);
                PopupManager.instance.HidePopup(PopupName.POPUP_PAUSE);
            } else if (GameManager.gameState == GameState.SAVE_LIFE) {
                GameManager.gameState = GameState.LOSE_POPUP;
                GameplayPopupControl.instance.ShowPopup();
                PopupManager.instance.HidePopup(PopupName.POPUP_SAVE_LIFE);
            } else {
                TopBarControl.instance.Back();
            }
        }
    }
	// Use this for initialization
	void Start ()
	{
        // These lists and dictionaries must exist before the SpawnGameObject calls below, which
        // append to them.
        listAllEnemyBullet = new List<EnemyBullet>();
        listInActiveGroup = new List<GameObject>();
        listActiveGroup = new List<GameObject>();
        listInactiveGroupName = new List<string>();
        listActiveGroupName = new List<string>();
        PoolGroup = new GameObject();
        PoolGroup.name = "PoolGroup";
        ObjectDict = new Dictionary<string, List<Component>>();
        ObjectMaxDict = new Dictionary<string, int>();
        // Pool sizes are fixed here, and Spawn returns null for a type once all of its instances
        // are out.
        SpawnGameObject<Enemy>(GameDefine.instance.listEnemyPrefaps[0], 100);
        SpawnGameObject<Stone>(GameDefine.instance.stonePrefap, 150);
        SpawnGameObject<BulletController>(GameDefine.instance.bulletPrefap, 300);
        SpawnGameObject<BonusController>(GameDefine.instance.bonusPrefap, 20);
        SpawnGameObject<EnemyBullet>(GameDefine.instance.enemyBulletPrefap, 150);
        SpawnGameObject<EnemyClearEffect>(GameDefine.instance.enemyDieEffectPrefap, 50);
        SpawnGameObject<BullShield9>(GameDefine.instance.bullShield9Prefap, 2);
        SpawnGameObject<BossBullet>(GameDefine.instance.bossBulletPrefap, 200);
        SpawnGameObject<HitBossEffect>(GameDefine.instance.hitBossEffect, 150);
        SpawnGameObject<HitEnemyEffect>(GameDefine.instance.hitEnemyEffect, 150);
        SpawnGameObject<StoneClearEffect>(GameDefine.instance.stoneBreackEffectPrefap, 100);
        SpawnGameObject<StarMoveEffect>(GameDefine.instance.starMoveEffectPrefap, 50);
        SpawnGameObject<RewardEffect>(GameDefine.instance.rewardEffectPrefap, 25);
        SpawnGameObject<ShipDieEffect>(GameDefine.instance.shipExplosionPrefap, 2);
        SpawnGameObject<RocketHitEnemy>(GameDefine.instance.rocketHitEnemyEffectPrefap, 20);
        // PoolGroup is parented last, which puts every pool group under this object.
        PoolGroup.transform.SetParent(this.transform);
	}
    /// <summary>
    /// Builds one pool keyed by the name from typeof(T), with an idle group "&lt;key&gt;_Group" and
    /// an active group "&lt;key&gt;_Active_Group". Each instance is created at startPos, parented
    /// to the idle group and deactivated. A second call for the same type throws at ObjectDict.Add,
    /// because the key is already there.
    /// </summary>
    private void SpawnGameObject<T>(GameObject prefap, int poolSize) where T : Component
    {
        List<Component> list = new List<Component>();

        string key = typeof(T) + "";
        GameObject inactiveGroup = new GameObject();
        inactiveGroup.transform.SetParent(PoolGroup.transform);
        inactiveGroup.name = key + "_Group";
        listInActiveGroup.Add(inactiveGroup);
        listInactiveGroupName.Add(inactiveGroup.name);
        GameObject activeGroup = new GameObject();
        activeGroup.transform.SetParent(PoolGroup.transform);
        activeGroup.name = key + "_Active_Group";
        listActiveGroup.Add(activeGroup);
        listActiveGroupName.Add(activeGroup.name);

        for (int i = 0; i < poolSize; i++)
        {
            T pooledItem = Instantiate(prefap, startPos, Quaternion.Euler(0, 0, 0)).GetComponent<T>();
            pooledItem.transform.SetParent(inactiveGroup.transform);
            list.Add(pooledItem);
            pooledItem.gameObject.SetActive(false);
            // EnemyBullet instances are also collected in a list of their own.
            if (key.Equals("EnemyBullet"))
            {
                listAllEnemyBullet.Add(pooledItem.GetComponent<EnemyBullet>());
            }
        }
        ObjectDict.Add(key, list);
        ObjectMaxDict.Add(key, poolSize);
    }

    /// <summary>
    /// The idle list is looked up by prefapName, but the taken instance goes under the active group
    /// named after T, so the two names come from different sources. An empty idle list gives null,
    /// and an unknown prefapName makes the dictionary lookup throw.
    /// </summary>
    public static T Spawn<T>(string prefapName, Vector3 position, Quaternion rotation, string poolkey = null) where T : Component
	{
        string key = typeof(T) + "";
		instance.idleList = ObjectDict[prefapName];
		if (instance.idleList.Count > 0)
        {
			// Always takes the head of the list. If that item is not a T, nothing is removed and
			// null is returned.
			scr = instance.idleList[0] as T;
            int index = 0;
			if (scr != null)
			{
                instance.idleList.RemoveAt(index);
				scr.gameObject.SetActive(true);
				scr.transform.position = position;
				scr.transform.rotation = rotation;
                scr.transform.SetParent(GetGroup(true, key + "_Active_Group").transform);
            }
			return scr as T;
		}
		return null;
	}

	public static void ClearAllPoolObject()
	{
        // Keys are copied to an array first. For each type, ClearAll<T> is then built by
        // reflection, so one generic method serves every pool.
        foreach (string item in ObjectDict.Keys.ToArray())
        {
            // The key is the type's name, so the type is found even when every instance of it is
            // active and its idle list is empty.
            Type t = Type.GetType(item);
            instance.GetType().GetMethod("ClearAll").MakeGenericMethod(t).Invoke(instance, null);
        }
	}
    /// <summary>
    /// Parking position for idle instances, used when they are created and again when Clear returns
    /// them.
    /// </summary>
    public static Vector3 startPos = new Vector3(0,20,0);
    public static void ClearAll<T>() where T : Component
    {
        instance.key = typeof(T).ToString();
        instance.groupToClear = GetGroup(true, instance.key + "_Active_Group");
        List<T> list = new List<T>();
        // Gathers inactive children as well, into a separate list first, because Clear moves each
        // item out of this group while the loop runs.
        instance.groupToClear.GetComponentsInChildren<T>(true, list);
        foreach (T item in list)
        {
            Clear<T>(item);
        }
    }

    /// <summary>
    /// Returns scr to its pool only if it sits under the active group of its runtime type;
    /// otherwise nothing changes and false is returned. Returns true when the idle list is back to
    /// its starting size. For the 150-instance EnemyBullet pool, the return that brings the idle
    /// count to 150 yields true.
    /// </summary>
    public static bool Clear<T>(T scr) where T : Component
	{
        instance.isLast = false;
        instance.key = scr.GetType() + "";
        if (scr.transform.parent == GetGroup(true,instance.key+"_Active_Group").transform)
        {
            // Stops scheduled Invoke calls and coroutines, sent by name, so timers started while
            // the object was active do not fire in the pool.
            scr.SendMessage("CancelInvoke");
            scr.SendMessage("StopAllCoroutines");
            instance.listComponentInDic = ObjectDict[instance.key];
            instance.listComponentInDic.Add(scr);
            scr.transform.position = startPos;
            scr.transform.SetParent(GetGroup(false, instance.key + "_Group").transform);

            // Deactivation is skipped when the object is already inactive in the hierarchy.
            if (scr.gameObject.activeInHierarchy) 
            {
                scr.gameObject.SetActive(false);
            }

            if (instance.listComponentInDic.Count >= PoolManager.ObjectMaxDict[instance.key])
            {
                instance.isLast = true;
            }
        }
        return instance.isLast;
	}
}
