using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Boss and endless modes: the boss prefabs and their scene points, the boss hp bars, and the boss
/// and endless tabs of the level map.
/// </summary>
public static partial class MainScene
{
    static partial void Modes()
    {
        define.bossStartPoint.position = new Vector3(0f, 3.5f, 0f);
        define.bossHpBar = HpBar("BossHpBar", out define.bossHpBarValue);
        define.bossHpBar2 = HpBar("BossHpBar2", out define.bossHpBarValue2);
        define.bossDieEffectPrefap = Prefab("BossDieEffect", go =>
        {
            go.AddComponent<ParticleSystem>();
            go.AddComponent<AudioSource>();
        });
        // Boss 0 fires rings with a gap below it, so a ship that holds still under it survives;
        // boss 1 fans and spirals at the ship and has to be dodged.
        define.listBossPrefap = new List<GameObject>
        {
            Boss(0, 2000, false,
                Shot(BossShotType.CIRCLE_HOLE, 1f, 0f, 12, 0, 5),
                Shot(BossShotType.MULTI_CIRCLE, 1.5f, 0.4f, 12, 3, 5)),
            Boss(1, 4000, true,
                Shot(BossShotType.NWAY, 1f, 0.3f, 4, 4, 6),
                Shot(BossShotType.SPIRAL, 1f, 0.08f, 0, 0, 5, 24)),
        };

        SelectLevelControl select = selectLevel.GetComponent<SelectLevelControl>();
        BossMenu(select.bossUI);
        EndlessMenu(select.endlessUI);
    }

    /// <summary>Layer of enemies and bosses: the one PlayerController.maskCheck sees.</summary>
    const int EnemyLayer = 8;

    static Image HpBar(string name, out Image value)
    {
        Image bar = Obj<Image>(name, gamePlay.transform, false);
        value = Obj<Image>("Value", bar.transform);
        return bar;
    }

    static BossShotModule Shot(BossShotType type, float delayStart, float delay, int ways, int inWay, int speed, int count = 0)
    {
        return new BossShotModule
        {
            shotType = type, delayStartShot = delayStart, delayShot = delay, wayCount = ways,
            bulletInWayCount = inWay, bulletSpeed = speed, bulletCount = count == 0 ? ways : count, wayRot = 12f,
        };
    }

    /// <summary>
    /// A boss enters at (0, 10); its waypoints sit below that spot, at y 3.5 and 4.5 in the world.
    /// The gun's hole (centre 0, size 10) leaves out the ring shot aimed straight down.
    /// </summary>
    static GameObject Boss(int id, int hp, bool wander, params BossShotModule[] shots)
    {
        return Prefab("Boss" + id, go =>
        {
            go.layer = EnemyLayer;
            go.AddComponent<SpriteRenderer>();
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(3f, 2f);
            box.isTrigger = true;
            go.AddComponent<SkeletonAnimation>();
            BossController boss = go.AddComponent<BossController>();
            boss.maxHpConst = hp;
            boss.totalMiniBoss = 1;
            BossMove move = go.AddComponent<BossMove>();
            move.speed = 3f;
            move.coutMove = 1.5f;
            move.NewBossMove = wander;
            move.listtranform = List(3, i =>
            {
                Transform point = Obj("Point" + i, go.transform).transform;
                point.localPosition = new Vector3(1.5f * (i - 1), i == 1 ? -5.5f : -6.5f, 0f);
                return point;
            });
            BossGun gun = Obj<BossGun>("Gun", go.transform);
            gun.transform.localPosition = new Vector3(0f, -0.8f, 0f);
            gun.bossId = id;
            gun.listShotModule = new List<BossShotModule>(shots);
            gun._HoleCenterAngle = 0f;
            gun._HoleSize = 10f;
        }, "Boss");
    }

    static void BossMenu(GameObject ui)
    {
        BossMenuControl menu = ui.AddComponent<BossMenuControl>();
        Transform t = ui.transform;
        menu.listCrystalDropText = Many<Text>("Drop", t, 3);
        menu.listCystalDropPercentText = Many<Text>("DropPercent", t, 3);
        menu.listStar = Many<Image>("Star", t, 3);
        menu.bClaim.transform.SetParent(menu.claimGroup.transform, false);
        menu.tClaim.transform.SetParent(menu.bClaim.transform, false);
        On(menu.bNext, menu.NextBoss);
        On(menu.bBack, menu.BackBoss);
        On(menu.bClaim, menu.Claim);
        On(menu.bEasy, () => menu.Play(1));
        On(menu.bMedium, () => menu.Play(2));
        On(menu.bHard, () => menu.Play(3));
    }

    static void EndlessMenu(GameObject ui)
    {
        EndlessMenuControl menu = ui.AddComponent<EndlessMenuControl>();
        menu.iProgressBarValue.transform.SetParent(Obj<Image>("ProgressBar", ui.transform).transform, false);
        On(menu.bClaim, menu.Claim);
        Button play = Click("Play", ui.transform, menu.Play);
        menu.tPlay.transform.SetParent(play.transform, false);
    }
}
