/*
 * Builds scene 2, the main menu. One canvas holds the labels, buttons and raw images handed to
 * LevenUI, along with seven knife textures and six world sprites. Click actions are attached here
 * only to the store's open and close buttons and to the forging panel's open button; the other
 * buttons are simply handed to LevenUI. The level panel holds six buttons, each with its own
 * Leven_N component. The hidden sign-in panel holds thirty numbered SignInImage slots, and the
 * knife model and its child both get Speed 30.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // ---- 2: main menu ----
    static void Menu()
    {
        var canvas = Obj("Canvas");
        var ui = Add<LevenUI>(Obj("LevenUI", canvas));
        // Arts names these knifeTexture_1 through knifeTexture_7.
        ui.knifeTextures = Arts<Texture>("knifeTexture_", 7);

        // the top bar and the equipment
        ui.glod = Label("glod", canvas);
        ui.hp = Label("hp", canvas);
        ui.att = Label("att", canvas);
        ui.HPJia = Btn("HPJia", canvas);
        ui.attackJia = Btn("attackJia", canvas);
        ui.knifeRaw = Add<RawImage>(Obj("knifeRaw", canvas));
        ui.leftBut = Btn("leftBut", canvas);
        ui.rightBut = Btn("rightBut", canvas);
        ui.knifeText = Obj("knifeText", canvas, active: false);
        Label("knifeTextLabel", ui.knifeText, "该模型未锻造");
        ui.HPText = Label("HPText", canvas);
        ui.AttackPowerText = Label("AttackPowerText", canvas);

        // the store, opened and closed by its buttons
        var store = Obj("StorePanel", canvas, active: false);
        // The store starts hidden and these two listeners show and hide it by toggling the
        // captured store object.
        ui.stroeBut = Btn("stroeBut", canvas, () => store.SetActive(true));
        ui.outStroeBut = Btn("outStroeBut", store, () => store.SetActive(false));
        ui.stroeText = Label("stroeText", store);
        ui.StoreknifeRaw = Add<RawImage>(Obj("StoreknifeRaw", store));
        ui.StoreleftBut = Btn("StoreleftBut", store);
        ui.StorerightBut = Btn("StorerightBut", store);
        ui.StoreBuyBut = Btn("StoreBuyBut", store);
        // The buy button starts disabled.
        ui.StoreBuyBut.interactable = false;
        ui.StoreText = Label("StoreText", store, "已购买模型");

        // what to forge
        var forging = Obj("ForgingPanel", canvas);
        ui.ForgingPanel = forging;
        Btn("forgingOpenBut", canvas, () => forging.SetActive(true));
        ui.ForgingleftBut = Btn("ForgingleftBut", forging);
        ui.ForgingrightBut = Btn("ForgingrightBut", forging);
        ui.ForgingBut = Btn("ForgingBut", forging);
        // The forge button starts disabled.
        ui.ForgingBut.interactable = false;
        ui.ForgingknifeText = Label("ForgingknifeText", forging, "以锻造");
        ui.ForgingknifeRaw = Add<RawImage>(Obj("ForgingknifeRaw", forging));

        // worlds and levels
        ui.LevenPanel = Img("LevenPanel", canvas);
        // world_1 through world_6, one sprite per world.
        ui.LevenImage = Arts<Sprite>("world_", 6);
        ui.LevenText = Label("LevenText", ui.LevenPanel.gameObject);
        ui.LevenleftBut = Btn("LevenleftBut", ui.LevenPanel.gameObject);
        ui.LevenrightBut = Btn("LevenrightBut", ui.LevenPanel.gameObject);
        ui.play = Btn("play", canvas);
        var levels = ui.LevenPanel.gameObject;
        // Each level button gets its own Leven_N component in addition to its Button.
        ui.leven_1 = Add<Leven_1>(Btn("Leven_1", levels).gameObject);
        ui.leven_2 = Add<Leven_2>(Btn("Leven_2", levels).gameObject);
        ui.leven_3 = Add<Leven_3>(Btn("Leven_3", levels).gameObject);
        ui.leven_4 = Add<Leven_4>(Btn("Leven_4", levels).gameObject);
        ui.leven_5 = Add<Leven_5>(Btn("Leven_5", levels).gameObject);
        ui.leven_6 = Add<Leven_6>(Btn("Leven_6", levels).gameObject);

        // the daily sign-in panel: each slot's grandparent carries SignIn_
        ui.dengLu = Obj("dengLu", canvas, active: false);
        // SignIn_ sits on the hidden dengLu object, so it and all thirty slots are hidden until
        // dengLu is activated.
        var signIn = Add<SignIn_>(ui.dengLu);
        signIn.reviceButton = Btn("reviceButton", ui.dengLu);
        signIn.reviceText = Label("reviceText", signIn.reviceButton.gameObject, "领  取");
        signIn.SignInPanel = Obj("SignInPanel", ui.dengLu);
        // n runs from 1 to 30, so each slot's signNum matches the number in its name.
        for (int n = 1; n <= 30; n++)
        {
            var slot = Img("slot_" + n, signIn.SignInPanel);
            var image = Add<SignInImage>(slot.gameObject);
            image.signNum = n;
            image.signNumText = Label("slotText_" + n, slot.gameObject);
        }

        // the sword model that the menu shows
        var model = Obj("knifeModel");
        Add<Knife>(model).Speed = 30;
        // knifeModel_1 is a child of knifeModel, and both turn at the same Speed of 30.
        Add<Knife_1>(Obj("knifeModel_1", model)).Speed = 30;
    }
}
