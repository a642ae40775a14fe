/*
 * Builds scene 4, the battle. It makes a camera, music, and a canvas whose objects are wired into
 * MousterUI's fields, then a player with a collider and PlayerHit. Next come prefabs for the hit
 * effect, the slash, the fireball and six monsters. The fireball is given the hit and slash
 * prefabs, and each monster is given the hit and fireball prefabs, so those must exist before the
 * monster loop runs. StratHitMouster receives the background image, six background sprites and the
 * six monster prefabs, with index 0 holding Mouster_1.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // ---- 4: battle ----
    static void Battle()
    {
        // The MainCamera tag is what lets Camera.main find this camera, and GameHost.ScreenPoint
        // aims at world objects through Camera.main.
        var camera = Obj("Main Camera", z: -10);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Music();

        var canvas = Obj("Canvas");
        var ui = Add<MousterUI>(canvas);
        var background = Img("backgroundImage", canvas);
        ui.Transparents = new[] { Img("hpBar", canvas), Img("timeBar", canvas) };
        ui.TransparentsText = new[] { Label("hpBarText", canvas), Label("timeBarText", canvas) };
        // The text panel, circle, hit image and result panels start inactive, so GameObject.Find,
        // and therefore the host's click and hover commands, cannot reach them until a script
        // activates them.
        ui.textpanel = Obj("textpanel", canvas, active: false);
        ui.textpaneltext = Label("textpaneltext", ui.textpanel, "点击怪物\n进行攻击吧");
        ui.circle_ = Obj("circle_", canvas, active: false);
        ui.homeBut = Btn("homeBut", canvas);
        ui.hitImage = Obj("hitImage", canvas, active: false);
        ui.monsterHPText = Label("monsterHPText", canvas);
        ui.playerHPText = Label("playerHPText", canvas);
        ui.timeText = Label("timeText", canvas);
        // hitText is a child of hitImage, so it is hidden and shown along with it.
        ui.hitText = Label("hitText", ui.hitImage);
        ui.MonsterHPImage = Img("MonsterHPImage", canvas);
        ui.PlayerHPImage = Img("PlayerHPImage", canvas);
        ui.playerHit = Img("playerHit", canvas);
        // Red with alpha 0 makes the overlay invisible until its alpha is raised.
        ui.playerHit.color = new Color(1, 0, 0, 0);
        ui.Panel = Obj("Panel", canvas, active: false);
        // Both result panels sit under Panel, so showing either one also needs Panel to be active.
        ui.victoryPanel = Obj("victoryPanel", ui.Panel, active: false);
        ui.victoryText = Label("victoryText", ui.victoryPanel);
        ui.continue_ = Btn("continue_", ui.victoryPanel);
        ui.victorNextLevelBut = Btn("victorNextLevelBut", ui.victoryPanel);
        ui.victorNextBackBut = Btn("victorNextBackBut", ui.victoryPanel);
        ui.defeatPanel = Obj("defeatPanel", ui.Panel, active: false);
        ui.defeatContinueBut = Btn("defeatContinueBut", ui.defeatPanel);
        ui.defeatUpgradeBut = Btn("defeatUpgradeBut", ui.defeatPanel);
        ui.defeatUnlockBut = Btn("defeatUnlockBut", ui.defeatPanel);

        Obj("circle");
        Obj("bulletsParent");
        var player = Obj("player", y: -3);
        player.tag = "Player";
        Add<BoxCollider>(player);
        Add<PlayerHit>(player);

        // prefabs: the hit effect, the slash, the fireball and the six worlds' monsters
        var hit = Engine.MakePrefab(Obj("hit"));
        Add<SpriteRenderer>(hit);
        var slash = Engine.MakePrefab(Obj("daoGuang"));
        Add<SpriteRenderer>(slash);
        Add<daoGuang>(slash);
        var fireball = Engine.MakePrefab(Obj("bullets"));
        var ball = Add<bullets>(fireball);
        ball.hit = hit;
        ball.daoGuang = slash;
        // The trigger sphere of radius 0.3 and the kinematic Rigidbody give the fireball trigger
        // contacts without physics moving it.
        var ballCollider = Add<SphereCollider>(fireball);
        ballCollider.isTrigger = true;
        ballCollider.radius = 0.3f;
        Add<Rigidbody>(fireball).isKinematic = true;

        var spawner = Add<StratHitMouster>(Obj("StratHitMouster"));
        spawner.backgroundImage = background;
        spawner.backgroundSprite = Arts<Sprite>("background_", 6);
        spawner.mousters = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            var monster = Engine.MakePrefab(Obj("Mouster_" + (i + 1)));
            // Every monster prefab is tagged Respawn.
            monster.tag = "Respawn";
            var mouster = Add<Mouster>(monster);
            mouster.hit = hit;
            mouster.bullets = fireball;
            Add<Monster>(monster);
            // The att entry in the animator's triggerEvents table lists generateB.
            Add<Animator>(monster).triggerEvents["att"] = new System.Collections.Generic.List<string> { "generateB" };
            // A 1.5 by 1.5 box gives the monster a click target; ScreenPoint aims at the centre of
            // this collider.
            Add<BoxCollider>(monster).size = new Vector3(1.5f, 1.5f, 1);
            spawner.mousters[i] = monster;
        }
    }
}
