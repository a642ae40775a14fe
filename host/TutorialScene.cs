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
        guide.StoreButton.interactable = false;
        guide.BuyButton = Btn("BuyButton", guide.StorePanel);
        guide.OutButton = Btn("OutButton", guide.StorePanel);
        guide.OutButton.interactable = false;
        guide.noviceText = Label("noviceText", guideCanvas, "点击锻造\n开始锻造\n你的第一把武器吧");

        var canvas = Obj("forgingCanvas", active: false);
        guide.forgingCanvas = canvas;
        var ui = Add<NoviceUI>(canvas);
        ui.camera_ = MainCamera();
        Music();
        ui.Countdown = Label("Countdown", canvas);
        ui.promptPanel = Btn("promptPanel", canvas);
        var prompt = ui.promptPanel.gameObject;
        ui.promptPanel.onClick.AddListener(() => prompt.SetActive(false));
        var promptBox = Img("promptBox", prompt);
        ui.promptText = Label("promptText", promptBox.gameObject);
        Img("exampleImage", promptBox.gameObject, active: false);
        ui.MeltPanel = MeltPanel(canvas, out ui.meltImage, out ui.Firepower);
        ui.endPanel = Obj("endPanel", canvas, active: false);
        ui.keepOn = Btn("keepOn", ui.endPanel);
        ui.ForgingPanel = Img("ForgingPanel", canvas).gameObject;
        Btn("ForgingPanelBut", ui.ForgingPanel);
        ui.LevelPanel = Img("LevelPanel", canvas).gameObject;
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
        stoneMap.Stone_1 = stones[0].transform;
        stoneMap.Stone_2 = stones[1].transform;
        stoneMap.Stone_3 = stones[2].transform;
        stoneMap.Stone_4 = stones[3].transform;
        stoneMap.Stone_5 = stones[4].transform;
        stoneMap.Stone_6 = stones[5].transform;
        stoneMap.Stone_7 = stones[6].transform;
        ui.Stone_1 = stones[0];
        ui.Stone_2 = stones[1];
        ui.Stone_3 = stones[2];
        ui.Stone_4 = stones[3];
        ui.Stone_5 = stones[4];
        ui.Stone_6 = stones[5];
        ui.Stone_7 = stones[6];
        ui.Stone_1Child = stones[0].transform.GetChild(0).gameObject;
        ui.Stone_2Child = stones[1].transform.GetChild(0).gameObject;
        ui.Stone_3Child = stones[2].transform.GetChild(0).gameObject;
        ui.Stone_4Child = stones[3].transform.GetChild(0).gameObject;
        ui.Stone_5Child = stones[4].transform.GetChild(0).gameObject;
        ui.Stone_6Child = stones[5].transform.GetChild(0).gameObject;
        ui.Stone_7Child = stones[6].transform.GetChild(0).gameObject;
        ui.bowl = Bowl<NoviceBowl>();
        ui.player = Hammer();
        var player = Add<Player>(ui.player);
        player.noviceUI = ui;
        player.playerSpeed = HammerSpeed;

        var blade = Blade("blade", true);
        blade.transform.parent = map.transform;
        blade.transform.localPosition = new Vector3(0, 0.561f, -25.049f);
        ui.knife_1 = blade.transform.GetChild(2).gameObject;
        ui.knife = Obj("knife", active: false);
        Add<MeshRenderer>(Obj("blank", ui.knife)).materials = new[] { Art<Material>("grey") };
        ui.knifeMater = Art<Material>("knifeMater");
    }
}
