using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The campaign: level map taps, the level / buy / start-ship popups, the gameplay buttons and the
/// result, save-me and pause popups as the editor wires them, and the physics layers.
/// </summary>
public static partial class MainScene
{
    /// <summary>Physics layers besides EnemyLayer (enemies and bosses): the ship's casts also see stones; map taps see level buttons.</summary>
    public const int StoneLayer = 9, LevelButtonLayer = 11, PlayerLayer = 12;

    static partial void Campaign()
    {
        define.listEnemyPrefaps[0].layer = EnemyLayer;
        define.stonePrefap.layer = StoneLayer;
        define.levelLineMaterial = new Material();
        define.sprItemBgNotUse = SceneKit.Sprite();
        define.sprItemBgUsed = SceneKit.Sprite();
        define.sprItemBgDontHave = SceneKit.Sprite();

        MenuControl m = menu.GetComponent<MenuControl>();
        Click("Play", menu.transform, m.Play);
        SelectLevelControl select = selectLevel.GetComponent<SelectLevelControl>();
        select.cameraDrag.buttonLayer = 1 << LevelButtonLayer;
        select.cameraDrag.minPoint = new Vector3(0f, -6.2f, 0f);
        select.sprTab = SceneKit.Sprite();
        select.sprTabHighlight = SceneKit.Sprite();
        for (int i = 0; i < select.listTabButton.Count; i++)
        {
            int mode = i;
            select.listTabButton[i].onClick.AddPersistentListener(() => select.ShowGameModeUI(mode));
        }

        GameplayPopupControl ui = gameplay.gameplayPopupControl;
        ui.tWaveName.gameObject.SetActive(false);
        GameObject pause = Click("Pause", ui.transform, ui.PauseGamePlay).gameObject;
        pause.SetActive(false);
        define.gameplayPauseButton = pause;
        Vector3[] edges = { new Vector3(-3.2f, 0f, 0f), new Vector3(3.2f, 0f, 0f), new Vector3(0f, 5.8f, 0f), new Vector3(0f, -5.8f, 0f) };
        GameObject[] warnings = { gameplay.enemyWarningLeft, gameplay.enemyWarningRight, gameplay.enemyWarningTop, gameplay.enemyWarningBottom };
        for (int i = 0; i < 4; i++)
        {
            warnings[i].SetActive(false);
            warnings[i].transform.position = edges[i];
        }
        CampaignShip(gameplay.player);
        CampaignPopups();
    }

    static void CampaignShip(Player player)
    {
        player.gameObject.layer = PlayerLayer;
        player.playerCtrl.maskCheck = (1 << EnemyLayer) | (1 << StoneLayer);
        player.shieldItem = Shield("ShieldItem", player);
        player.shieldRebirth = Shield("ShieldRebirth", player);
        player.shieldShip8 = Shield("ShieldShip8", player);
        player.useItemGroup = Obj("UseItemGroup", gamePlay.transform);
        player.btUseItemMissile = Click("UseMissile", player.useItemGroup.transform, player.UseItemMissile).gameObject;
        player.btUseItemShield = Click("UseShield", player.useItemGroup.transform, player.UseItemShield).gameObject;
        player.btUseItemMissile.SetActive(false);
        player.btUseItemShield.SetActive(false);
    }

    /// <summary>A shield around the ship: inactive until used, a "Shield"-tagged trigger that stops stones and bullets.</summary>
    static GameObject Shield(string name, Player player)
    {
        GameObject go = Obj(name, player.transform, false);
        go.tag = "Shield";
        go.layer = PlayerLayer;
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.radius = 1.2f;
        circle.isTrigger = true;
        return go;
    }

    static void CampaignPopups()
    {
        PopupLevel level = popups[PopupName.POPUP_LEVEL].GetComponent<PopupLevel>();
        level.bNextDifficult.onClick.AddPersistentListener(level.NextDifficult);
        level.bBackDifficult.onClick.AddPersistentListener(level.BackDifficult);
        Click("Play", level.transform.GetChild(0), level.Play);
        Click("Close", level.transform.GetChild(0), level.Close);
        foreach (ItemModule item in level.listItems)
        {
            item.iItemIcon.sprite = SceneKit.Sprite();
        }

        PopupBuyItemControl buy = popups[PopupName.POPUP_BUY_ITEM].GetComponent<PopupBuyItemControl>();
        Click("Yes", buy.transform.GetChild(0), buy.Buy);
        Click("No", buy.transform.GetChild(0), buy.NoBuy);
        PopupSelectStartShipControl ships = popups[PopupName.POPUP_SELECT_START_SHIP].GetComponent<PopupSelectStartShipControl>();
        Click("Close", ships.transform.GetChild(0), ships.Close);

        PopupSaveMe save = popups[PopupName.POPUP_SAVE_LIFE].GetComponent<PopupSaveMe>();
        save.bBuy1.onClick.AddPersistentListener(() => save.Continue(0));
        save.bBuy2.onClick.AddPersistentListener(() => save.Continue(1));
        save.bBuy3.onClick.AddPersistentListener(() => save.Continue(2));
        Click("Skip", save.transform.GetChild(0), save.Skip);

        PopupWin win = popups[PopupName.POPUP_WIN].GetComponent<PopupWin>();
        win.bNext.onClick.AddPersistentListener(win.Next);
        win.bReplay.onClick.AddPersistentListener(win.Replay);
        Click("Menu", win.transform.GetChild(0), win.GotoMenu);
        Click("Upgrade", win.transform.GetChild(0), win.Upgrade);
        win.bBonus = Bonus(win.transform.GetChild(0), win.buttonX2);
        PopupLose lose = popups[PopupName.POPUP_LOSE].GetComponent<PopupLose>();
        Click("Replay", lose.transform.GetChild(0), lose.Replay);
        Click("Menu", lose.transform.GetChild(0), lose.GotoMenu);
        Click("Upgrade", lose.transform.GetChild(0), lose.Upgrade);
        lose.bBonus = Bonus(lose.transform.GetChild(0), lose.buttonX2);

        PopupPause pausePopup = popups[PopupName.POPUP_PAUSE].GetComponent<PopupPause>();
        Click("Resume", pausePopup.transform.GetChild(0), pausePopup.Resume);
        Click("MainMenu", pausePopup.transform.GetChild(0), pausePopup.MainMenu);
    }

    /// <summary>The result popup's two video offers (hidden until the popup picks one).</summary>
    static GameObject Bonus(Transform board, ButtonX2 x2)
    {
        Button b = Obj<Button>("Bonus", board);
        b.onClick.AddPersistentListener(b.gameObject.AddComponent<ButtonBonus>().ShowVideo);
        b.gameObject.SetActive(false);
        x2.gameObject.AddComponent<Button>().onClick.AddPersistentListener(x2.ShowVideo);
        x2.gameObject.SetActive(false);
        return b.gameObject;
    }

    /// <summary>A button whose inspector onClick calls the handler.</summary>
    static Button Click(string name, Transform parent, UnityAction call)
    {
        Button b = Obj<Button>(name, parent);
        b.onClick.AddPersistentListener(call);
        return b;
    }
}
