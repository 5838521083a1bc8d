/*
 * Wires the campaign part of the built scene. It sets the physics layers that the ship's casts and
 * the level-map taps test, and hooks the menu, map tabs and gameplay buttons to their controls. It
 * also gives the ship its shields and item buttons, and CampaignPopups binds each campaign popup's
 * buttons, mostly by name under the popup's board. Campaign reads objects Build makes earlier:
 * define's prefabs, the windows, gameplay and the popups dictionary. It therefore has to run after
 * Windows, Define and Popups.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The campaign: level map taps, the level / buy / start-ship popups, the gameplay buttons and the
/// result, save-me and pause popups as the editor wires them, and the physics layers.
/// </summary>
public static partial class MainScene
{
    /// <summary>Physics layers besides EnemyLayer (enemies and bosses): the ship's casts also see stones; map taps see level buttons.</summary>
    const int StoneLayer = 9, LevelButtonLayer = 11, PlayerLayer = 12;

    static partial void Campaign()
    {
        // These layers must match CampaignShip's maskCheck, 768 = (1 << 8) | (1 << 9). The prefabs
        // already exist here because Define runs earlier in Build. Only listEnemyPrefaps[0] is
        // set, and PoolPrefabs makes just that one enemy prefab.
        define.listEnemyPrefaps[0].layer = EnemyLayer;
        define.stonePrefap.layer = StoneLayer;

        MenuControl m = menu.GetComponent<MenuControl>();
        Click("Play", menu.transform, m.Play);
        SelectLevelControl select = selectLevel.GetComponent<SelectLevelControl>();
        // 2048 = 1 << 11 is the layer Windows puts on every Level_i button, so map taps test the
        // level colliders.
        select.cameraDrag.buttonLayer = 1 << LevelButtonLayer;
        select.cameraDrag.minPoint = new Vector3(0f, -6.2f, 0f);
        for (int i = 0; i < select.listTabButton.Count; i++)
        {
            // A copy per pass. Without it, every lambda would share the loop variable and pass
            // listTabButton.Count.
            int mode = i;
            On(select.listTabButton[i], () => select.ShowGameModeUI(mode));
        }

        GameplayPopupControl ui = gameplay.gameplayPopupControl;
        ui.tWaveName.gameObject.SetActive(false);
        // The pause button starts hidden and is stored on define.gameplayPauseButton.
        GameObject pause = Click("Pause", ui.transform, ui.PauseGamePlay).gameObject;
        pause.SetActive(false);
        define.gameplayPauseButton = pause;
        // World points in the same order as warnings: left, right, top, bottom. y ±5.8 stays
        // inside the camera's half-height of 6.2.
        Vector3[] edges = { new Vector3(-3.2f, 0f, 0f), new Vector3(3.2f, 0f, 0f), new Vector3(0f, 5.8f, 0f), new Vector3(0f, -5.8f, 0f) };
        GameObject[] warnings = { gameplay.enemyWarningLeft, gameplay.enemyWarningRight, gameplay.enemyWarningTop, gameplay.enemyWarningBottom };
        for (int i = 0; i < 4; i++)
        {
            warnings[i].SetActive(false);
            warnings[i].transform.position = edges[i];
        }
        // gameplay.player was set in Windows, so this step needs Windows to have run.
        CampaignShip(gameplay.player);
        CampaignPopups();
    }

    static void CampaignShip(Player player)
    {
        // Layer 12 is outside maskCheck's 768, so the ship's casts skip the ship and its three
        // shields, which share this layer.
        player.gameObject.layer = PlayerLayer;
        player.playerCtrl.maskCheck = (1 << EnemyLayer) | (1 << StoneLayer);
        player.shieldItem = Shield("ShieldItem", player);
        player.shieldRebirth = Shield("ShieldRebirth", player);
        player.shieldShip8 = Shield("ShieldShip8", player);
        // The item buttons' group hangs under the GamePlay window, not under the ship.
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

    /// <summary>
    /// Each Board(...) is the popup's first child, made by Popups. The components fetched here were
    /// added in Popup's switch.
    /// </summary>
    static void CampaignPopups()
    {
        PopupLevel level = popups[PopupName.POPUP_LEVEL].GetComponent<PopupLevel>();
        On(level.bNextDifficult, level.NextDifficult);
        On(level.bBackDifficult, level.BackDifficult);
        Click("Play", Board(level), level.Play);
        Click("Close", Board(level), level.Close);
        foreach (ItemModule item in level.listItems)
        {
            // One sprite for each of the six item slots Popup made on the level popup's board.
            item.iItemIcon.sprite = SceneKit.Sprite();
        }

        PopupBuyItemControl buy = popups[PopupName.POPUP_BUY_ITEM].GetComponent<PopupBuyItemControl>();
        Click("Yes", Board(buy), buy.Buy);
        Click("No", Board(buy), buy.NoBuy);
        PopupSelectStartShipControl ships = popups[PopupName.POPUP_SELECT_START_SHIP].GetComponent<PopupSelectStartShipControl>();
        Click("Close", Board(ships), ships.Close);

        PopupSaveMe save = popups[PopupName.POPUP_SAVE_LIFE].GetComponent<PopupSaveMe>();
        // The three buy buttons pass offer indexes 0, 1 and 2.
        On(save.bBuy1, () => save.Continue(0));
        On(save.bBuy2, () => save.Continue(1));
        On(save.bBuy3, () => save.Continue(2));
        Click("Skip", Board(save), save.Skip);

        PopupWin win = popups[PopupName.POPUP_WIN].GetComponent<PopupWin>();
        On(win.bNext, win.Next);
        On(win.bReplay, win.Replay);
        Click("Menu", Board(win), win.GotoMenu);
        Click("Upgrade", Board(win), win.Upgrade);
        // Bonus hides both offers. The popup keeps the new bonus object in bBonus.
        win.bBonus = Bonus(Board(win), win.buttonX2);
        PopupLose lose = popups[PopupName.POPUP_LOSE].GetComponent<PopupLose>();
        Click("Replay", Board(lose), lose.Replay);
        Click("Menu", Board(lose), lose.GotoMenu);
        Click("Upgrade", Board(lose), lose.Upgrade);
        lose.bBonus = Bonus(Board(lose), lose.buttonX2);

        PopupPause pausePopup = popups[PopupName.POPUP_PAUSE].GetComponent<PopupPause>();
        Click("Resume", Board(pausePopup), pausePopup.Resume);
        Click("MainMenu", Board(pausePopup), pausePopup.MainMenu);
    }

    /// <summary>The result popup's two video offers (hidden until the popup picks one).</summary>
    static GameObject Bonus(Transform board, ButtonX2 x2)
    {
        // A new button under the board carrying a ButtonBonus, whose ShowVideo it calls.
        Button b = Obj<Button>("Bonus", board);
        On(b, b.gameObject.AddComponent<ButtonBonus>().ShowVideo);
        b.gameObject.SetActive(false);
        // The X2 object Popup made has no Button. One is added here and wired to x2.ShowVideo.
        On(x2.gameObject.AddComponent<Button>(), x2.ShowVideo);
        x2.gameObject.SetActive(false);
        return b.gameObject;
    }
}
