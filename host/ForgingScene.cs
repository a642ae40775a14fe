using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Pixels of drag per unit that the hammer moves: playerSpeed 6 with Unity's mouse sensitivity.</summary>
    const float HammerSpeed = 6;

    /// <summary>
    /// The seven ores on the map, 1.5 apart, each falling to rest at 0.78: child 0 the sphere (tagged
    /// Sphere), child 1 named like its ore, holding the 52 impurity pieces that the hammer knocks off.
    /// </summary>
    static GameObject[] Stones<TDebris>(GameObject map) where TDebris : MonoBehaviour
    {
        var stones = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            var stone = Obj("Stone_" + (i + 1), map, x: -4.5f + 1.5f * i, y: 3);
            var sphere = Obj("Sphere", stone, x: -0.136f, y: 0.043f, z: -0.0158f);
            sphere.tag = "Sphere";
            Add<SphereCollider>(sphere).radius = 0.1f;
            var pieces = Obj(stone.name, stone);
            for (int n = 0; n < 52; n++)
            {
                var piece = Obj("impurity", pieces, y: 0.3f);
                var collider = Add<MeshCollider>(piece);
                collider.isTrigger = true;
                collider.size = new Vector3(0.2f, 0.2f, 0.2f);
                Add<TDebris>(piece);
            }
            stones[i] = stone;
        }
        return stones;
    }

    /// <summary>The hammer: tagged Player, an animator, a collider above the ores' spheres and a kinematic body.</summary>
    static GameObject Hammer()
    {
        var player = Obj("player", x: -6);
        player.tag = "Player";
        Add<Animator>(player);
        var collider = Add<BoxCollider>(player);
        collider.center = new Vector3(0, 2, 0);
        collider.size = new Vector3(1, 2, 1);
        Add<Rigidbody>(player).isKinematic = true;
        return player;
    }

    /// <summary>The bowl below the ores: child 0 the melt, child 1 the gathered ore, both hidden at first.</summary>
    static GameObject Bowl<TBowl>() where TBowl : MonoBehaviour
    {
        var bowl = Obj("bowl");
        Add<TBowl>(bowl);
        Add<BoxCollider>(bowl).size = new Vector3(12, 0.4f, 2);
        Obj("melt", bowl, active: false, z: 0.15f);
        Obj("ore", bowl, active: false);
        return bowl;
    }

    static GameObject MainCamera()
    {
        var camera = Obj("Main Camera", z: -10);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        return camera;
    }

    /// <summary>A laid blade: grey and green front and side parts in the order its trigger expects, then the trigger.</summary>
    static GameObject Blade(string name, bool left)
    {
        var blade = Obj(name);
        var order = left ? new[] { "greyFront", "greySide", "greenFront", "greenSide" } : new[] { "greyFront", "greenFront", "greySide", "greenSide" };
        foreach (var part in order) Obj(part, blade, active: part.StartsWith("grey"));
        var trigger = Obj("trigger", blade);
        var collider = Add<BoxCollider>(trigger);
        collider.isTrigger = true;
        collider.size = new Vector3(2, 6, 0.5f);
        if (left) Add<LeftTrig>(trigger);
        else Add<RightTrig>(trigger);
        return blade;
    }

    /// <summary>
    /// The melt panel (hidden at first): the bar with its marker, whose edges give a bounce between
    /// 71 and 671, and the fire gauge (hidden) with its fill.
    /// </summary>
    static GameObject MeltPanel(GameObject canvas, out GameObject meltImage, out Image firepower)
    {
        var panel = Obj("MeltPanel", canvas, active: false);
        var bar = Img("meltBar", panel);
        meltImage = new GameObject("meltImage", typeof(RectTransform));
        meltImage.transform.parent = bar.transform;
        ((RectTransform)meltImage.transform).offsetMax = new Vector2(-600, 0);
        Add<Image>(meltImage);
        var gauge = Img("FirepowerGauge", panel, active: false);
        firepower = Img("Firepower", gauge.gameObject);
        firepower.fillAmount = 0;
        return panel;
    }

    // ---- 3: forging ----
    static void Forging()
    {
        var start = Add<ForgingStart>(Obj("ForgingStart"));
        start.camera_ = MainCamera();
        Music();
        var map = Obj("Map");
        start.map = map;
        var forgingMap = Add<ForgingMap>(map);
        forgingMap.forgingStart = start;
        forgingMap.stoneLandingSpeed = 1;
        var stones = Stones<StoneDebris>(map);
        for (int i = 0; i < 7; i++) Set(forgingMap, "Stone_" + (i + 1), stones[i].transform);
        start.forgingMap = forgingMap;
        start.bowl = Bowl<Bowl>();
        start.player = Hammer();
        var forgingPlayer = Add<ForgingPlayer>(start.player);
        forgingPlayer.forgingStart = start;
        forgingPlayer.playerSpeed = HammerSpeed;

        var canvas = Obj("Canvas");
        start.Countdown = Label("Countdown", canvas);
        start.MeltPanel = MeltPanel(canvas, out start.meltImage, out start.Firepower);
        start.Lose = Obj("Lose", canvas, active: false);
        start.LoseBut = Btn("LoseBut", start.Lose);
        start.endPanel = Obj("endPanel", canvas, active: false);
        start.homeBut = Btn("homeBut", start.endPanel);
        start.carryOn = Btn("carryOn", start.endPanel);
        start.rawImage_ = Add<RawImage>(Obj("rawImage_", start.endPanel));
        start.kniftTexture = Arts<Texture>("kniftTexture_", 6);

        start.knifeMater = Art<Material>("knifeMater");
        start.knifeMater_1 = new[] { Art<Material>("knifeMater_1a"), Art<Material>("knifeMater_1b") };
        start.knife = Obj("knife", active: false);
        Obj("mould", start.knife);
        start.generateKnife = new GameObject[12];
        for (int i = 0; i < 6; i++)
        {
            var blank = Engine.MakePrefab(Obj("blank_" + (i + 1)));
            var renderer = Add<MeshRenderer>(Obj("blankMesh", blank));
            renderer.materials = i % 2 == 0 ? new[] { Art<Material>("grey") } : new[] { Art<Material>("grey"), Art<Material>("grey") };
            start.generateKnife[i] = blank;
            start.generateKnife[i + 6] = Engine.MakePrefab(Blade("blade_" + (i + 1), i % 2 == 0));
        }
    }
}
