using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>
/// The Test and TestMove scenes (only what their scripts read) and the log viewer added to the main scene.
/// </summary>
public static class TestScenes
{
    public static List<GameObject> BuildTest()
    {
        // Disabled: Awake sets LoadGameData.instance and the data dictionaries; Start would open the menu.
        GameObject data = Obj("LoadGameData");
        data.AddComponent<LoadGameData>().enabled = false;
        Test test = Obj<Test>("Test");
        test.enemyPrefap = Prefab("Enemy", go =>
        {
            go.AddComponent<EnemyFly>();
            go.AddComponent<EnemyFlyAnimation>().listEnemySkin = new List<EnemyFlyAnimation.EnemySkinStruct>
            {
                new EnemyFlyAnimation.EnemySkinStruct { than = Obj<SpriteRenderer>("Skin0", go.transform) }
            };
            go.AddComponent<Enemy>();
        }, "Enemy");
        return new List<GameObject> { data, test.gameObject };
    }

    public static List<GameObject> BuildTestMove()
    {
        GameObject obj1 = Obj("Obj1");
        obj1.transform.position = new Vector3(-1f, 0f, 0f);
        GameObject obj2 = Obj("Obj2");
        obj2.transform.position = new Vector3(1f, 0f, 0f);
        Rigidbody2D rig = obj2.AddComponent<Rigidbody2D>();
        rig.gravityScale = 0f;
        TestMove move = obj1.AddComponent<TestMove>();
        move.obj1 = obj1.transform;
        move.obj2 = obj2.transform;
        move.obj2Rig = rig;
        return new List<GameObject> { obj1, obj2 };
    }

    public static void AddReporter(List<GameObject> mainRoots)
    {
        GameObject go = Obj("Reporter");
        go.AddComponent<Reporter>();
        go.AddComponent<ReporterGUI>();
        mainRoots.Add(go);
    }
}
