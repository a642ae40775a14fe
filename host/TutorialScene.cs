/*
 * Builds scene 1, the forging tutorial. The guide canvas, Canvas_1, carries NoviceGuide with its
 * store and forging buttons. The hidden forgingCanvas carries NoviceUI with the countdown, prompt,
 * melt panel, end panel and level panel. The map holds StoneMap and the seven ores, which are
 * linked into StoneMap as transforms and into NoviceUI both as objects and through their sphere
 * children. A bowl, a hammer with Player and a laid left-hand blade finish the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // ---- 1: forging tutorial ----
    // Canvas_1 comes first, so that the guide has started (and hooked up the level 1 button) before
    // StoneMap hides it when the tutorial opens this scene again.
    static void Tutorial()
    {
        var guideCanvas = Obj("Canvas_1");
        var guide = Add<NoviceGuide>(guideCanvas);
        var forgingPanel = Img("forgingPanel_1", guideCanvas);
        guide.ForgingButton = Btn("ForgingButton", forgingPanel.gameObject);
        guide.StorePanel = Img("StorePanel", guideCanvas).gameObject;
        guide.StoreButton = Btn("StoreButton", guide.StorePanel);
        // The store and exit buttons start disabled.
        guide.StoreButton.interactable = false;
        guide.BuyButton = Btn("BuyButton", guide.StorePanel);
        guide.OutButton = Btn("OutButton", guide.StorePanel);
        guide.OutButton.interactable = false;
        guide.noviceText = Label("noviceText", guideCanvas, "点击锻造\n开始锻造\n你的第一把武器吧");

        // The forging canvas starts hidden and is handed to the guide.
        var canvas = Obj("forgingCanvas", active: false);
        guide.forgingCanvas = canvas;
        var ui = Add<NoviceUI>(canvas);
        ui.camera_ = MainCamera();
        Music();
        ui.Countdown = Label("Countdown", canvas);
        ui.promptPanel = Btn("promptPanel", canvas);
        var prompt = ui.promptPanel.gameObject;
        // Clicking anywhere on the prompt hides it.
        ui.promptPanel.onClick.AddListener(() => prompt.SetActive(false));
        var promptBox = Img("promptBox", prompt);
        ui.promptText = Label("promptText", promptBox.gameObject);
        // The example image starts hidden inside the prompt box.
        Img("exampleImage", promptBox.gameObject, active: false);
        ui.MeltPanel = MeltPanel(canvas, out ui.meltImage, out ui.Firepower);
        ui.endPanel = Obj("endPanel", canvas, active: false);
        ui.keepOn = Btn("keepOn", ui.endPanel);
        ui.ForgingPanel = Img("ForgingPanel", canvas).gameObject;
        Btn("ForgingPanelBut", ui.ForgingPanel);
        ui.LevelPanel = Img("LevelPanel", canvas).gameObject;
        // The level 1 button sits in NoviceUI's level panel but is given to the guide, and it
        // starts disabled.
        guide.leven_1 = Btn("leven_1", ui.LevelPanel);
        guide.leven_1.interactable = false;
        ui.InputBox = Img("InputBox", canvas).gameObject;
        Label("InputBoxText", ui.InputBox);

        var map = Obj("Map");
        var stoneMap = Add<StoneMap>(map);
        stoneMap.noviceUI = ui;
        stoneMap.Canvas_1 = guideCanvas;
        stoneMap.stoneLandingSpeed = 1;
        var stones = Stones<NoviceStoneDebris>(map);
        for (int i = 0; i < 7; i++)
        {
            Set(stoneMap, "Stone_" + (i + 1), stones[i].transform);
            Set(ui, "Stone_" + (i + 1), stones[i]);
            // Child 0 is the Sphere, because Stones creates it first.
            Set(ui, "Stone_" + (i + 1) + "Child", stones[i].transform.GetChild(0).gameObject);
        }
        ui.bowl = Bowl<NoviceBowl>();
        ui.player = Hammer();
        var player = Add<Player>(ui.player);
        player.noviceUI = ui;
        player.playerSpeed = HammerSpeed;

        // With left set to true the part order is greyFront, greySide, greenFront, greenSide, so
        // child 2 is greenFront, which starts inactive.
        var blade = Blade("blade", true);
        blade.transform.parent = map.transform;
        // The position is local to the map, because the blade was just parented to it.
        blade.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
        ui.knife_1 = blade.transform.GetChild(2).gameObject;
        ui.knife = Obj("knife", active: false);
        Add<MeshRenderer>(Obj("blank", ui.knife)).materials = new[] { Art<Material>("grey") };
        ui.knifeMater = Art<Material>("knifeMater");
    }
}
