/*
 * Registers a builder for each scene index with Engine, which runs that builder when the scene
 * loads. Index 0 runs MainMenu and indexes 1 through LastScene run Level, so all levels share one
 * layout and differ only in the SceneNum given to System_Data. Each builder first makes a fresh,
 * inactive Prefabs root, because Sound (and so Sounds) parents every new sound under it. Each
 * builder then creates objects through Obj and adds colliders, bodies and scripts. Templates built
 * under Prefabs (Arrow, Stone, Flyingknight, BaoqiEffect and the sounds) stay idle there and reach
 * scripts only through their fields.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds the game's scenes in code, as Unity would load them: scene 0 is the main menu, every
// other index the level. Only the objects that the scripts look up, by the names they use.
public static class Scenes
{
    /// <summary>
    /// Levels use indexes 1 to 19, and every level's SceneChange also targets 19.
    /// </summary>
    public const int LastScene = 19;
    /// <summary>
    /// The builders and Sound share this field. Each builder resets it first, after LoadScene has
    /// already destroyed the previous scene's roots.
    /// </summary>
    static GameObject Prefabs;

    public static void Register()
    {
        Engine.AddScene(0, MainMenu);
        for (int i = 1; i <= LastScene; i++)
        {
            // A C# for loop shares one variable across all iterations. Without this copy, every
            // lambda would read i after the loop ends (20) and build Level(20).
            int index = i;
            Engine.AddScene(index, () => Level(index));
        }
    }

    /// <summary>
    /// Every object starts as a root. When a parent is given, x, y and z are local to it:
    /// Obj("LaunchPos", thrower, 0, 2, 0.5f) sits 2 above the thrower and 0.5 along its local
    /// forward.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Returns its argument, so the call can wrap Obj and still be chained or assigned.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The center is raised by half the height so the box rests on the object's origin. For
    /// example, Box(hero, 0.6f, 2, 0.6f) spans y 0 to 2 above the hero's position. Depth defaults
    /// to 2 along local z.
    /// </summary>
    static BoxCollider Box(GameObject go, float width, float height, float depth = 2)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, height / 2, 0);
        box.size = new Vector3(width, height, depth);
        return box;
    }

    /// <summary>
    /// Puts an Animator on the object ahead of T, for the scripts built this way: BlackScreen,
    /// Switch1 and Switch2.
    /// </summary>
    static T With<T>(GameObject go) where T : Component, new()
    {
        go.AddComponent<Animator>();
        return go.AddComponent<T>();
    }

    // A blank sound: an AudioSource that Des removes after its time.
    static GameObject Sound(string name)
    {
        // Prefabs is inactive, so the sound and its Des stay idle here. Instantiate with a
        // position makes the copy a root, where it is active.
        GameObject go = Obj(name, Prefabs);
        go.AddComponent<AudioSource>();
        go.AddComponent<Des>().time = 1;
        return go;
    }

    // Every sound field of a script gets its own blank sound prefab.
    static void Sounds(Component c)
    {
        // GetFields with no flags lists public fields only. Each GameObject field whose name
        // contains "Audio" (case-sensitive) gets a new sound named after the field; a field
        // HitAudio, for example, would get a sound object "HitAudio". Other fields are left as
        // they are.
        foreach (var field in c.GetType().GetFields())
        {
            if (field.FieldType == typeof(GameObject) && field.Name.Contains("Audio")) field.SetValue(c, Sound(field.Name));
        }
    }

    static void MainMenu()
    {
        // Must come before the Sounds call below, since Sound parents each new sound under
        // Prefabs.
        Prefabs = Inactive(Obj("Prefabs"));
        GameObject ui = Obj("主界面UI");
        var show = ui.AddComponent<Main_ButtonShow>();
        show.Button1 = Obj("Button1", ui);
        show.Button2 = Obj("Button2", ui);
        show.Button3 = Obj("Button3", ui);
        show.Topic = Obj("Topic", ui);
        foreach (GameObject b in new[] { show.Button1, show.Button2, show.Button3, show.Topic }) b.AddComponent<Animator>();
        show.Button1.AddComponent<Image>();
        show.Button1.AddComponent<ShapeButton>();
        Sounds(ui.AddComponent<Main_Op>());
        ui.AddComponent<Main_Init>();
        ui.AddComponent<ResetData>();
        Inactive(Obj("确认覆盖存档窗口", Obj("窗口", ui))).AddComponent<Animator>();
        Inactive(Obj("黑屏", Obj("黑屏", ui))).AddComponent<Animator>();

        GameObject hero = Obj("Hero_Main");
        hero.AddComponent<Animator>();
        var ani = hero.AddComponent<Hero_MainAni>();
        ani.Sword1 = Obj("Sword1", hero);
        ani.Sword2 = Inactive(Obj("Sword2", hero));

        GameObject music = Obj("背景音乐", null, 0, 50);
        music.tag = "Music";
        music.AddComponent<SphereCollider>().isTrigger = true;
        music.AddComponent<MusicController>();
        // The object gets two AudioSources, so GetComponents<AudioSource> on it returns both, and
        // GetComponent returns the first.
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioSource>();
        music.AddComponent<Test>();
        Obj("test2").AddComponent<test2>();
    }

    static void Level(int index)
    {
        // Same order rule as in MainMenu: Prefabs must exist before any Sounds call.
        Prefabs = Inactive(Obj("Prefabs"));
        GameObject ui = Obj("UI");
        // This is the only value that depends on the index; levels 1 to 19 are otherwise built
        // identically.
        ui.AddComponent<System_Data>().SceneNum = index;
        ui.AddComponent<Initialization>();
        ui.AddComponent<TimeRecord>();
        ui.AddComponent<UI_ImfShow>();
        ui.AddComponent<ResetData>();

        GameObject controls = Obj("操作界面", ui);
        GameObject buttons = Obj("非移动操作", controls);
        Obj("轻攻击按钮", buttons).AddComponent<Hero_ButtonControl2>();
        Obj("重攻击按钮", buttons).AddComponent<Hero_ButtonControl2>();
        Obj("跳跃按钮", buttons).AddComponent<Hero_ButtonControl3>();
        Obj("闪避按钮", buttons).AddComponent<Hero_ButtonControl3>();
        Obj("踢按钮", buttons).AddComponent<Hero_ButtonControl3>();
        var stick = Obj("摇杆", Obj("移动操作", controls)).AddComponent<Hero_JoyStickControl>();
        // The GameObject constructor makes a RectTransform only when typeof(RectTransform) is
        // passed, and this cast relies on that.
        stick.viewport = (RectTransform)new GameObject("Viewport", typeof(RectTransform)).transform;
        stick.viewport.parent = stick.transform;
        // The joystick's viewport is a 200 by 200 area with its corner at the origin, and Content
        // is nested under it.
        stick.viewport.rect = new Rect(0, 0, 200, 200);
        stick.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        stick.content.parent = stick.viewport;

        GameObject windows = Obj("窗口界面", ui);
        // The death window starts inactive, but Sounds still fills its audio fields at build time.
        Sounds(Inactive(Obj("死亡窗口", windows)).AddComponent<Dead_Win>());
        Inactive(Obj("确认退出窗口", windows)).AddComponent<Animator>();
        Inactive(Obj("设置窗口", windows)).AddComponent<Animator>();
        Inactive(Obj("确认重开窗口", windows)).AddComponent<Animator>();
        With<BlackScreen>(Obj("黑屏", Obj("黑屏界面", ui)));

        GameObject hud = Obj("静态界面", ui);
        Obj("分数_Text", Obj("分数", hud)).AddComponent<Text>();
        GameObject hp = Obj("血条", hud);
        hp.AddComponent<Slider>();
        hp.AddComponent<UI_HPline>();
        GameObject hp2 = Obj("血条缓冲", hud);
        hp2.AddComponent<Slider>();
        hp2.AddComponent<UI_HPline2>();
        Sounds(Obj("退出按钮", hud).AddComponent<Exit_Win>());
        Sounds(Obj("设置按钮", hud).AddComponent<Option_Win>());
        Sounds(Obj("重开按钮", hud).AddComponent<Restart_Win>());

        GameObject hero = Obj("Hero");
        hero.tag = "Hero";
        // Turning 90 degrees about y makes local forward point to world +x. Child offsets along
        // local z therefore lie ahead along +x; HitPos_1 at z 0.8 ends up 0.8 in front of the
        // hero.
        hero.transform.rotation = Quaternion.Euler(0, 90, 0);
        hero.AddComponent<Hero_Data>();
        Sounds(hero.AddComponent<Hero_Control>());
        hero.AddComponent<Hero_AniControl>();
        hero.AddComponent<Rigidbody>().drag = 1;
        // The box is 0.6 wide, 2 tall and 0.6 deep, with its bottom at the hero's origin, the same
        // as each enemy's box.
        Box(hero, 0.6f, 2, 0.6f);
        Obj("HitPos_1(S_At)", hero, 0, 1, 0.8f);
        Obj("HitPos_2(H_At)", hero, 0, 1, 1);
        Obj("HitPos_3(S_Ch)", hero, 0, 1, 1);
        Obj("HitPos_4(H_Ch)", hero, 0, 1);
        Obj("HitPos_5(Kick)", hero, 0, 0.6f, 0.6f);
        // Three probes sit 0.05 above the feet, at the back, middle and front of the 0.6-deep box
        // (z -0.25, 0 and 0.25).
        Obj("LandPos1", hero, 0, 0.05f, -0.25f);
        Obj("LandPos2", hero, 0, 0.05f);
        Obj("LandPos3", hero, 0, 0.05f, 0.25f);
        Obj("TargetPos", hero, 0, 1.2f);
        Obj("TargetPos2", hero, 0, 1.5f);
        GameObject model = Obj("Model", hero);
        model.AddComponent<Animator>();
        model.AddComponent<AniStateChange>();
        Sounds(model.AddComponent<Hero_OutputAudio>());

        Obj("Main Camera").AddComponent<CameraFollow>();
        // The first floor has its top at y 0 from x -20 to 230. The second drops to y -10 from x
        // 230 to 300.
        Floor(-20, 230, 0);
        Floor(230, 300, -10);
        // The exit stands at x 250 on the lower floor's top (y -10), with a 1 by 3 trigger rising
        // from there.
        var end = Obj("SceneChange", null, 250, -10).AddComponent<SceneChange>();
        end.SceneNum = 19;
        Box(end.gameObject, 1, 3).isTrigger = true;

        var fruit = Obj("Fruit", null, 6);
        Sounds(fruit.AddComponent<Fruit>());
        Box(fruit, 0.5f, 0.5f).isTrigger = true;
        Enemy<Enemy_Basic>("Infantry", 1, 15);
        GameObject woodBox = Obj("WoodBox", null, 25);
        woodBox.tag = "Woodbox";
        woodBox.AddComponent<Animator>();
        Sounds(woodBox.AddComponent<WoodBox>());
        Box(woodBox, 1, 1).isTrigger = true;
        // The trigger box on WoodBox sits beside a solid child "Collider" that holds two
        // BoxColliders, one 1 tall and one 0.5 tall. GetComponent<BoxCollider> on that child
        // returns the first.
        GameObject solid = Obj("Collider", woodBox);
        Box(solid, 1, 1);
        Box(solid, 1, 0.5f);
        GameObject wood = Obj("Wood", null, 28);
        wood.tag = "Wood";
        Sounds(wood.AddComponent<Wood>());
        Box(wood, 0.4f, 2);
        // Both pieces have kinematic bodies, so physics does not move them while that flag stays
        // set.
        Obj("Piece1", wood).AddComponent<Rigidbody>().isKinematic = true;
        Obj("Piece2", wood, 0, 1).AddComponent<Rigidbody>().isKinematic = true;
        // Setting the tag through the returned collider sets the Wall object's tag.
        Box(Obj("Wall", null, 33), 0.5f, 1).tag = "Wall";
        Enemy<Enemy_Basic>("Infantry2", 2, 38);
        Enemy<Enemy_Dunbing>("Dunbing", 5, 50);
        Enemy<Enemy_Fubing>("Fubing", 4, 65);

        // One arrow template serves both archers. Its kinematic body means gravity and forces do
        // not move it.
        GameObject arrow = Obj("Arrow", Prefabs);
        Sounds(arrow.AddComponent<Arrow_Enemy>());
        Projectile(arrow, true);
        // Each archer gets attack distance 6, a launch point 1.5 up and 0.5 ahead, and an "Arrow"
        // child under the Model that Enemy created.
        foreach (var archer in new[] { Enemy<Enemy_Gongbing>("Gongbing", 3, 80), Enemy<Enemy_EliteGongbing>("EliteGongbing", 8, 95) })
        {
            archer.GetComponent<Enemy_Gongbing>().Arrow = arrow;
            archer.GetComponent<Enemy_Data>().AttackDis = 6;
            Obj("LaunchPos", archer, 0, 1.5f, 0.5f);
            Obj("Arrow", archer.transform.Find("Model").gameObject);
        }

        GameObject stone = Obj("Stone", Prefabs);
        Sounds(stone.AddComponent<Stone_Enemy>());
        // Unlike the arrow, the stone has a non-kinematic body, so it falls under gravity. It also
        // has drag 2 and a 0.3 trigger radius.
        Projectile(stone, false).radius = 0.3f;
        stone.GetComponent<Rigidbody>().drag = 2;
        Obj("Model", stone).AddComponent<Stone_Rotation>();
        GameObject thrower = Enemy<Enemy_Toushibing>("Toushibing", 6, 110);
        thrower.GetComponent<Enemy_Toushibing>().Stone = stone;
        thrower.GetComponent<Enemy_Data>().AttackDis = 6;
        thrower.GetComponent<Enemy_Data>().Damage2 = 15;
        Obj("LaunchPos", thrower, 0, 2, 0.5f);
        thrower.transform.Find("Model").gameObject.AddComponent<Toushibing_Stone>();
        Obj("Stone", thrower.transform.Find("Model").gameObject);

        // Trigger1 and Trigger2 are bare markers at x 170 and 178 with no collider. Both enemy
        // groups start inactive, so the enemies inside them stay idle until a group is activated.
        var cave1 = Obj("Cave1").AddComponent<Cave1>();
        cave1.Trigger1 = Obj("Trigger1", null, 170);
        cave1.Trigger2 = Obj("Trigger2", null, 178);
        cave1.EnemyGroup1 = Inactive(Obj("EnemyGroup1"));
        cave1.EnemyGroup2 = Inactive(Obj("EnemyGroup2"));
        Enemy<Enemy_Basic>("GroupEnemy", 1, 176, cave1.EnemyGroup1);
        // Switch1 at x 120 is created inline and wired to Door1 at x 123.
        Door("Door1", Switch1("Switch1", 120), 123);
        GameObject switch2 = Obj("Switch2", null, 130);
        // Only this switch sets SwitchType; Switch1 leaves Switch_Data at its default.
        switch2.AddComponent<Switch_Data>().SwitchType = 2;
        With<Switch2>(switch2);
        Obj("LeftPos", switch2, -1, 0.3f);
        Obj("RightPos", switch2, 1, 0.3f);
        Door("Door2", switch2, 134);
        var thorn = Obj("Thorn", null, 140).AddComponent<Thorn>();
        thorn.Damage = 20;
        Sounds(thorn);
        Box(thorn.gameObject, 1, 0.5f).isTrigger = true;
        // The 8-wide trigger is centered at x 152, so it covers x 148 to 156.
        GameObject ice = Obj("Ice", null, 152);
        ice.AddComponent<Ice>();
        Box(ice, 8, 0.5f).isTrigger = true;
        var plain2 = Obj("Plain_2").AddComponent<Plain_2>();
        plain2.Trigger = Obj("Trigger", null, 157);
        plain2.Text = Inactive(Obj("教程文字", ui));
        plain2.Text.AddComponent<Animator>();
        plain2.Button = Obj("教程按钮", ui);
        plain2.Button.AddComponent<Animator>();
        // The SphereCollider keeps its default radius of 0.5, so at y 0.5 the ball rests on the
        // floor top at 0. It is solid and has a dynamic body.
        GameObject snow = Obj("SnowSphere", null, 162, 0.5f);
        snow.tag = "ActiveStone";
        snow.AddComponent<Rigidbody>().drag = 1;
        snow.AddComponent<SphereCollider>();
        snow.AddComponent<SnowSphere>();

        // The story enemy is parented to EnemyGroup2, so it stays inactive along with that group.
        GameObject story = Enemy<Enemy_Basic>("StoryEnemy", 1, 190, cave1.EnemyGroup2);
        var storyRun = story.AddComponent<Enemy_Story>();
        storyRun.AppearType = 1;
        storyRun.StoryRun = true;

        GameObject boss = Enemy<Enemy_Taidaobing>("BOSS", 7, 215);
        var taidaobing = boss.GetComponent<Enemy_Taidaobing>();
        taidaobing.Flyingknight = Obj("Flyingknight", Prefabs);
        Sounds(taidaobing.Flyingknight.AddComponent<Arrow_Enemy>());
        taidaobing.Flyingknight.AddComponent<Flyingknight>();
        Projectile(taidaobing.Flyingknight, true);
        taidaobing.BaoqiEffect = Obj("BaoqiEffect", Prefabs);
        taidaobing.BaoqiEffect.AddComponent<Des>();
        taidaobing.BaoqiMaterial = new Material { name = "BaoqiMaterial" };
        boss.GetComponent<Enemy_Data>().MaxHP = 300;
        Obj("HitPos1", boss, 0, 1, 1);
        Obj("HitPos2", boss, 0, 1, 1.5f);
        Obj("HitPos3", boss, 0, 1);
        Obj("LaunchPos", boss, 0, 1.5f, 0.5f);
        Obj("BaoqiPos", boss);
        // The Sword is placed under the Model that Enemy created, which is found by name.
        Obj("Sword", boss.transform.Find("Model").gameObject).AddComponent<Renderer>().material = new Material { name = "Sword" };
        var cave3 = Obj("Cave3").AddComponent<Cave3>();
        cave3.Switch = Switch1("CaveSwitch", 200);
        cave3.Enemy = Enemy<Enemy_Basic>("CaveEnemy", 1, 205);

        var stage6 = Obj("Snowfield6").AddComponent<Snowfield6>();
        stage6.BOSS = boss;
        stage6.UI_VicItf = Inactive(Obj("胜利界面", ui));
        foreach (string part in new[] { "BackGround", "Topic", "Score1", "Score2", "Time1", "Time2", "Button" })
        {
            GameObject text = Obj(part, stage6.UI_VicItf);
            text.AddComponent<Animator>();
            text.AddComponent<Text>();
            // Each name must match a public field of Snowfield6. GetField returns null for any
            // other name, and calling SetValue on null throws.
            typeof(Snowfield6).GetField(part).SetValue(stage6, text);
        }
        var victory = stage6.UI_VicItf.AddComponent<Vic_Imf>();
        // This must follow the loop, which is what fills Score2 and Time2; read any earlier, they
        // would still be unset.
        victory.Score = stage6.Score2;
        victory.Time = stage6.Time2;

        GameObject bars = Obj("BOSS血条", boss);
        // Two sliders, Type 0 and Type 1, both start full at 1. They are parented under the boss,
        // so they are destroyed along with it.
        for (int type = 0; type < 2; type++)
        {
            GameObject bar = Obj("BOSS血条" + type, bars);
            bar.AddComponent<Slider>().value = 1;
            bar.AddComponent<BOSS_HPline>().Type = type;
        }
    }

    static GameObject Switch1(string name, float x)
    {
        GameObject go = Obj(name, null, x);
        go.tag = "Switch";
        go.AddComponent<Switch_Data>();
        With<Switch1>(go);
        Box(go, 0.4f, 1).isTrigger = true;
        return go;
    }

    // A stone door that slides up (its forward) when its switch is on.
    static void Door(string name, GameObject switchObject, float x)
    {
        GameObject door = Obj(name, null, x);
        // Rotating -90 about x turns local forward to world up. The box center (0, 0, 1.5) is
        // therefore 1.5 above the door's origin, and the local size (0.5, 2, 3) becomes 0.5 wide,
        // 3 tall and 2 deep, standing on the floor.
        door.transform.rotation = Quaternion.Euler(-90, 0, 0);
        var stone = door.AddComponent<SwitchStone1>();
        stone.Switch = switchObject;
        stone.Speed = 2;
        Sounds(stone);
        var box = door.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0, 1.5f);
        box.size = new Vector3(0.5f, 2, 3);
    }

    // A flying prefab: a small trigger sphere on a (kinematic) body.
    static SphereCollider Projectile(GameObject go, bool kinematic)
    {
        go.AddComponent<Rigidbody>().isKinematic = kinematic;
        var sphere = go.AddComponent<SphereCollider>();
        // Every projectile is a trigger, so physics never pushes it out of solid colliders. The
        // radius defaults to 0.1, and callers can raise it, as the stone does.
        sphere.isTrigger = true;
        sphere.radius = 0.1f;
        return sphere;
    }

    // An enemy facing left (FaceDir 0), toward the hero's start.
    static GameObject Enemy<T>(string name, int type, float x, GameObject parent = null) where T : Component, new()
    {
        GameObject enemy = Obj(name, parent, x);
        enemy.tag = "Enemy";
        // Rotating -90 about y makes local forward point to world -x, so HitPos at z 0.8 lies 0.8
        // toward smaller x.
        enemy.transform.rotation = Quaternion.Euler(0, -90, 0);
        enemy.AddComponent<Enemy_Data>().EnemyType = type;
        Sounds(enemy.AddComponent<T>());
        enemy.AddComponent<Enemy_AniControl>();
        enemy.AddComponent<Rigidbody>().drag = 1;
        Box(enemy, 0.6f, 2, 0.6f);
        Obj("HitPos", enemy, 0, 1, 0.8f);
        Obj("LandPos", enemy, 0, 0.05f);
        GameObject model = Obj("Model", enemy);
        model.AddComponent<Animator>();
        model.AddComponent<ASChange_Enemy>();
        Sounds(model.AddComponent<Enemy_OutputAudio>());
        return enemy;
    }

    static void Floor(float from, float to, float top)
    {
        // The floor is centered between from and to and placed one unit below top. With Box's
        // raised center, the slab spans top - 1 to top; Floor(-20, 230, 0) gives center x 105,
        // width 250 and y from -1 to 0.
        GameObject floor = Obj("Floor", null, (from + to) / 2, top - 1);
        floor.layer = (int)Layers.Floor;
        Box(floor, to - from, 1, 4);
    }
}
