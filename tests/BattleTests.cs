/*
 * The battle as the program joins it: the level entered through EnterLevel, the scene's
 * camera and ManagerBattlefield built as the scene would hold them, the castle, units and windows from
 * their prefabs, and the events the views and the camera raise. Battle.* serves other test classes too.
 */
using System.Collections.Generic;
using Core.MVC;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the battle only from outside: it raises NotifyManager events, clicks UI objects, steps
/// frames and then reads the models, the views, PlayerPrefs and the window labels.
/// Battle.BuildField or Boot opens each fact. Start, Tap, Game and Message work only once a level
/// has been entered and its scene frames have run, because the game window and ManagerBattlefield
/// exist only from then on. ModelBattlefield.Instance, LevelManager.Instance and PlayerPrefs are
/// read as shared state across these steps.
/// </summary>
public class BattleTests : TestBase
{
    /// <summary>
    /// Static so that other test classes can build and play a battle through the same steps.
    /// </summary>
    public static class Battle
    {
        // Boots, enters the level (UIManager shows the game window) and, once the battlefield scene is
        // in, builds the scene's camera and ManagerBattlefield (which builds the castle).
        public static ManagerBattlefield BuildField(int level)
        {
            Boot();
            // ActiveLevel and SelSmallLevel both take the plain level, while EnterLevel takes 1000
            // plus it: level 3 enters as 1003, which the battle then reports as CurMapID "1003".
            LevelManager.Instance.ActiveLevel = level;
            LevelManager.Instance.SelSmallLevel = level;
            NotifyManager.RaiseEvent(EventTypes.EnterLevel, 1000 + level);
            return Scene();
        }

        // The battlefield scene once a level is entered: camera and ManagerBattlefield.
        public static ManagerBattlefield Scene()
        {
            // Five frames are what the level-entry test waits before it finds SceneBattlefield
            // loaded, so the camera and the field are built into the new scene rather than the old
            // one.
            Frames(5);
            GameObject cam = new GameObject("Camera");
            // The MainCamera tag is what Camera.main finds, and Tap moves that camera.
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            GameObject field = new GameObject("ManagerBattlefield");
            // The shake component shares the battlefield's object, whose localPosition the
            // castle-shake test watches return to rest.
            Add<ObjectShake>(field);
            return Add<ManagerBattlefield>(field);
        }

        public static UIGame Game()
        {
            return (UIGame)Window(WindowID.WindowID_Game);
        }

        // Picks the first units of the list and starts the battle.
        public static void Start(int units)
        {
            // The list's children are the units offered for the level, and they are clicked in
            // child order, so Start(3) picks the first three.
            Transform list = Game().attackItemSelect.itemGrid.transform;
            for (int i = 0; i < units; i++)
            {
                // Start(0) picks none and only presses start, for tests that picked their units by
                // hand.
                Click(list.GetChild(i).gameObject);
            }
            Click(GameUtility.FindDeepChild(Game().gameObject, "BottomRight/StartGame").gameObject);
            // One frame lets the battlefield leave GS_Select_AttackItem, so callers see
            // GS_Game_Play.
            Frames(1);
        }

        // A tap on the battlefield at a scene point: the camera looks at it and the screen centre is hit.
        public static void Tap(float x, float y, EventTypes evt = EventTypes.ClickMouse)
        {
            // With the camera centred on the point at z -10, a click at the screen centre lands on
            // the scene point itself: Tap(30, 5) drops a unit at x 30.
            Camera.main.transform.position = new Vector3(x, y, -10);
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            // The default is ClickMouse; the deploy test passes GuideMouse to send units the same
            // way.
            NotifyManager.RaiseEvent(evt, Input.mousePosition);
        }

        public static string Message()
        {
            // This reads the label named Text inside the message box window.
            return GameUtility.FindDeepChild<UILabel>(Window(WindowID.WindowID_MessageBox).gameObject, "Text").text;
        }
    }

    static ModelRoom CoreRoom()
    {
        // Room "10000" is the core room, the same id the CoreDestory event carries when it falls.
        return ModelBattlefield.Instance.modelCastle.modelRoomList.Find(r => r.GetRoomID == "10000");
    }

    static void Hit(Model target, int damage)
    {
        // A hit loses the damage less the block's defence, but at least one point: against the
        // core room's left wall, 3 damage costs 1 and 105 costs 100.
        NotifyManager.RaiseEvent(EventTypes.UnitAttack, target, damage);
    }

    [Fact]
    public void EnterLevelSetsUpTheBattleAndLoadsTheField()
    {
        Boot();
        LevelManager.Instance.SelSmallLevel = 3;
        // With no BuildField, only the entry itself is checked here: the scene, the castle, the
        // inventory and the window it sets up.
        NotifyManager.RaiseEvent(EventTypes.EnterLevel, 1003);
        Frames(5);

        Assert.Equal("SceneBattlefield", Application.loadedLevelName);
        ModelBattlefield battle = ModelBattlefield.Instance;
        Assert.Equal("1003", battle.CurMapID);
        Assert.Equal(3, battle.modelCastle.modelRoomList.Count);
        Assert.Equal(5, battle.modelInventory.GetCount(10010003));
        Assert.Equal(300000, battle.modelRecord.SpoilsGoldMax);
        Assert.True(Battle.Game().gameObject.activeSelf);
        Assert.Equal(3, Battle.Game().attackItemSelect.itemGrid.transform.childCount);

        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, 30001);
        // ChangeAttackID during a battle switches what the next tap sends.
        Assert.Equal(30001, battle.AttackID);
    }

    [Fact]
    public void PickedUnitsFillTheTableAndStartOpensTheBattle()
    {
        // PlayerPrefs keyed by item id holds how many of it the player owns; two bombs 30001 show
        // up later as the missile slot's count.
        PlayerPrefs.SetInt("30001", 2);
        ManagerBattlefield field = Battle.BuildField(10);
        UIGame game = Battle.Game();
        Transform list = game.attackItemSelect.itemGrid.transform;
        AttackItem[] slots = game.attackItemTable.itemList;
        Assert.Equal(5, list.childCount);

        Click(list.GetChild(0).gameObject);
        Click(list.GetChild(1).gameObject);
        // Clicking a unit in the list fills the next table slot: the second pick lands in slot 1
        // with its count, 6.
        Assert.Equal(10010002, slots[1].GetId());
        Assert.Equal(6, slots[1].GetCount());
        // A second click on a picked unit unpicks it, hiding its slot and clearing its selection
        // mark.
        Click(list.GetChild(1).gameObject);
        Assert.False(slots[1].gameObject.activeSelf);
        Assert.False(list.GetChild(1).GetComponent<AttackSelect>().IsSelect());

        // Level 10 needs three units.
        Click(list.GetChild(1).gameObject);
        Click(GameUtility.FindDeepChild(game.gameObject, "BottomRight/StartGame").gameObject);
        Assert.Equal("小兵不足三个！", Battle.Message());
        // After the refusal a frame passes and the state is still the selection state.
        Frames(1);
        Assert.Equal(GameState.GS_Select_AttackItem, field.GetState);

        Click(list.GetChild(2).gameObject);
        Battle.Start(0);
        Assert.Equal(GameState.GS_Game_Play, field.GetState);
        Assert.False(game.attackItemSelect.gameObject.activeSelf);
        // Once the battle starts, the first picked unit becomes the one a tap sends.
        Assert.Equal(10010001, ModelBattlefield.Instance.AttackID);
        Assert.Equal("180", game.GetComponentInChildren<Countdown>().lblNum.text);
        Assert.Equal(30001, game.attackItemTable.missileList[0].GetId());
        Assert.Equal(2, game.attackItemTable.missileList[0].GetCount());
        Assert.False(game.attackItemTable.missileList[0].IsLock());
    }

    [Fact]
    public void TapSendsTheChosenUnitOrBombOntoFreeGround()
    {
        PlayerPrefs.SetInt("30001", 2);
        Battle.BuildField(8);
        Battle.Start(3);

        Battle.Tap(30, 5);
        GameObject unit = GameObject.Find("PenguinWarrior(Clone)");
        Assert.Equal("10010001", ((ModelUnit)unit.GetComponent<ViewUnit>().MyModel).UnitID);
        Assert.Equal(30f, unit.transform.position.x);
        // The model's inventory and the slot's label both drop from 6 to 5 for the one unit sent.
        Assert.Equal(5, ModelBattlefield.Instance.modelInventory.GetCount(10010001));
        Assert.Equal(5, Battle.Game().attackItemTable.itemList[0].GetCount());

        // The core room stands on x 49-52: no unit lands within two cells of it.
        Battle.Tap(47.5f, 2);
        // An unchanged count shows the drop was refused.
        Assert.Equal(5, ModelBattlefield.Instance.modelInventory.GetCount(10010001));

        // A bomb thrown at the archer tower's face (x 45) flies there and goes off by itself, blasting the tower.
        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, 30001);
        // Vector3.zero marks that no explosion has come yet; every blast awaited here lies away
        // from the origin.
        Vector3 blast = Vector3.zero;
        EventHandle explode = objs => blast = (Vector3)objs[0];
        NotifyManager.AddEventHandler(EventTypes.MissileExplode, explode);
        ModelBlock tower = ModelBattlefield.Instance.modelCastle.modelDefenseList[0].theCore;
        int life = tower.crtLife;
        Battle.Tap(44.5f, 1.5f);
        // Until steps up to 30 frames while the bomb flies.
        Until(() => blast != Vector3.zero, 30);
        Assert.InRange(Vector3.Distance(blast, new Vector3(44.5f, 1.5f, 0)), 0f, 0.5f);
        Assert.True(tower.crtLife < life);
        // Once the blast's shake settles, one thrown left of the launch point (x 12) lands there on the ground.
        Frames(10);
        // The marker is cleared so that the second wait is not met by the first blast.
        blast = Vector3.zero;
        Battle.Tap(8, 0.25f);
        Until(() => blast != Vector3.zero, 30);
        // The handler is removed before the asserts, so a failing assert cannot leave it attached.
        NotifyManager.RemoveEventHandler(EventTypes.MissileExplode, explode);
        Assert.InRange(Vector3.Distance(blast, new Vector3(8, 0.25f, 0)), 0f, 0.5f);
    }

    [Fact]
    public void DeployRefusesWhatCannotBeSentAndOffersWhatIsMissing()
    {
        // One bomb 30001 and one of item 60000 are owned; 30002 is owned by none.
        PlayerPrefs.SetInt("30001", 1);
        PlayerPrefs.SetInt("60000", 1);
        Battle.BuildField(8);
        Battle.Start(3);

        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, 30001);
        // The point lies on the core room, where a bomb may not be thrown, and the bomb stays in
        // PlayerPrefs.
        Battle.Tap(50.5f, 1.5f);
        Assert.Equal("超出投射范围", Battle.Message());
        Assert.Equal(1, PlayerPrefs.GetInt("30001"));
        // The box is closed so that Message then reads the second refusal.
        UIManager.GetInstance().CloseMessageBox();
        Battle.Tap(150, 2);
        Assert.Equal("超出投射范围", Battle.Message());
        Assert.Equal(1, PlayerPrefs.GetInt("30001"));

        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, 30002);
        Battle.Tap(30, 5);
        // Choosing an item the player does not own opens the shop on that item instead of
        // throwing.
        UIShop shop = (UIShop)Window(WindowID.WindowID_Shop);
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal(30002, shop.GetComponentInChildren<ShopItem>().GetItemId());

        // The first unit runs out: tapping its slot offers the reinforcement, which adds 30% (rounded up).
        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, 10010001);
        // Six GuideMouse taps at x 20 to 25 spend all six units of the first slot.
        for (int i = 0; i < 6; i++)
        {
            Battle.Tap(20 + i, 5, EventTypes.GuideMouse);
        }
        AttackItem slot = Battle.Game().attackItemTable.itemList[0];
        Assert.Equal(0, slot.GetCount());
        Click(slot.gameObject);
        Assert.StartsWith("是否使用天降萌兵道具", Battle.Message());
        Click(GameUtility.FindDeepChild(Window(WindowID.WindowID_MessageBox).gameObject, "Button").gameObject);
        // The confirm button uses item 60000 and adds 30% of the 6, 1.8 rounded up to 2.
        Assert.Equal(2, slot.GetCount());
        Assert.Equal(0, PlayerPrefs.GetInt("60000"));
        Assert.Equal(1, PlayerPrefs.GetInt("60009"));
        // The picked units are exhausted only when the added ones are spent too.
        int exhausted = 0;
        EventHandle count = objs => exhausted++;
        NotifyManager.AddEventHandler(EventTypes.InventoryExhausted, count);
        ModelInventory inventory = ModelBattlefield.Instance.modelInventory;
        foreach (AttackItem item in Battle.Game().attackItemTable.itemList)
        {
            // Hidden slots are skipped, and each visible one is spent to zero through the
            // inventory directly.
            while (item.gameObject.activeSelf && inventory.GetCount(item.GetId()) > 0)
            {
                // Checked before every use: InventoryExhausted must not fire while any unit is
                // left.
                Assert.Equal(0, exhausted);
                inventory.UseInventory(item.GetId());
            }
        }
        NotifyManager.RemoveEventHandler(EventTypes.InventoryExhausted, count);
        Assert.Equal(1, exhausted);
        ModelBattlefield.Instance.Init("1008");
        // A new Init of the same level gives 8, the level's 6 plus the 2 added.
        Assert.Equal(8, ModelBattlefield.Instance.modelInventory.GetCount(10010001));
    }

    [Fact]
    public void BlocksLoseLifeAfterDefenseAndTheCoreRoomsFallEndsTheBattle()
    {
        ManagerBattlefield field = Battle.BuildField(8);
        // The first BuildingBase is the core room's building, whose Core and WallL children are
        // checked after the fall.
        GameObject room = GameObject.Find("BuildingBase(Clone)");
        List<object[]> raised = new List<object[]>();
        EventHandle listen = objs => raised.Add(objs);
        NotifyManager.AddEventHandler(EventTypes.CoreDestory, listen);
        ModelRoom core = CoreRoom();

        Hit(core.leftWall, 3);
        Assert.Equal(499, core.leftWall.crtLife);
        Hit(core.leftWall, 105);
        Assert.Equal(399, core.leftWall.crtLife);
        NotifyManager.RaiseEvent(EventTypes.MagicAttack, core.leftWall, 55);
        // Magic damage also loses the defence: 55 against the wall's 5 costs 50.
        Assert.Equal(349, core.leftWall.crtLife);
        ModelUnit unit = new ModelUnit();
        unit.Init("10010001", Vector3.zero);
        NotifyManager.RaiseEvent(EventTypes.MagicAttack, unit, 50);
        // Against a penguin, 300 life and defence 2, magic 50 costs 48.
        Assert.Equal(252, unit._life);

        Hit(core.theCore, 100000);
        NotifyManager.RemoveEventHandler(EventTypes.CoreDestory, listen);
        Assert.Equal(new object[] { "10000", BuildingTypes.RoomCore }, raised[0]);
        Assert.False(room.transform.Find("Core").gameObject.activeSelf);
        // The core's cell on the grid, (50.5, 1.5), is freed at once.
        Assert.True(ModelBattlefield.Instance.modelGrid.GetGridInfoByPos(new Vector3(50.5f, 1.5f, 0)).IsEmpty());
        // Its walls stand on the ground, which is off the grid, so they stay.
        Assert.True(room.transform.Find("WallL").gameObject.activeSelf);
        // The battle ends on the next frame, not inside the hit.
        Frames(1);
        Assert.Equal(GameState.GS_Game_Over, field.GetState);
    }

    [Fact]
    public void HitBlocksFlashRedInEachPartsOwnTextureAndGetTheirMaterialsBack()
    {
        Battle.BuildField(8);
        GameObject wall = GameObject.Find("BuildingBase(Clone)").transform.Find("WallL").gameObject;
        // The wall's art as a scene would give it: two parts with their own textures.
        Material[] art = new Material[2];
        MeshRenderer[] parts = new MeshRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            art[i] = new Material(Shader.Find("Diffuse"));
            art[i].mainTexture = new Texture();
            parts[i] = Add<MeshRenderer>(Make("Part" + i, wall));
            parts[i].sharedMaterial = art[i];
        }

        Hit(CoreRoom().leftWall, 10);
        // The second hit comes while the first flash is still shown, and the final check shows the
        // red copies were not taken for the originals.
        Hit(CoreRoom().leftWall, 10);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(Color.red, parts[i].sharedMaterial.color);
            Assert.Same(art[i].mainTexture, parts[i].sharedMaterial.mainTexture);
            // Each part's red copy keeps its texture, and the shared originals stay white.
            Assert.Equal(Color.white, art[i].color);
        }
        Frames(3);
        // After three frames every part has its own original material back.
        Assert.Equal(art, new[] { parts[0].sharedMaterial, parts[1].sharedMaterial });
    }

    [Fact]
    public void LostWallsDropTheCeilingAndTheBuildingOnIt()
    {
        Battle.BuildField(8);
        GameObject lower = GameObject.Find("BuildingBase(Clone)");
        GameObject upper = GameObject.Find("CrystalCollection(Clone)");
        ModelRoom core = CoreRoom();

        Hit(core.leftWall, 100000);
        Frames(10);
        // One wall gone leaves the ceiling standing.
        Assert.True(lower.transform.Find("Ceiling").gameObject.activeSelf);
        Hit(core.rightWall, 100000);
        Frames(10);

        Assert.False(lower.transform.Find("Ceiling").gameObject.activeSelf);
        Assert.True(lower.transform.Find("Core").gameObject.activeSelf);
        // With both walls gone the ceiling falls and takes the building on it, while the core
        // stays.
        Assert.False(upper.activeSelf);
        Assert.Equal(1, ModelBattlefield.Instance.modelCastle.GetCastleDestoryCount("10002"));
        Assert.False(ModelBattlefield.Instance.modelCastle.RoomCoreDestory);
    }

    [Fact]
    public void PunchesAndMissilesHitEachBlockOfTheirAreaOnceAndIceFreezes()
    {
        Battle.BuildField(8);
        ModelRoom core = CoreRoom();

        // Three cells wide, two high from the point: the left wall (on two of them) and the core.
        NotifyManager.RaiseEvent(EventTypes.UnitPunchAttack, new Vector3(50.5f, 1.5f, 0), 105);
        // The punch covers the left wall and the core, taking 105 less defence 5 from each (500 to
        // 400, 1000 to 900); the right wall and the ceiling keep 500.
        Assert.Equal(new[] { 400, 900, 500, 500 }, new[] { core.leftWall.crtLife, core.theCore.crtLife, core.rightWall.crtLife, core.theCeiling.crtLife });

        ModelMissile bomb = new ModelMissile();
        bomb.Init("30001", new Vector3(51, 2, 0));
        NotifyManager.RaiseEvent(EventTypes.MissileExplode, new Vector3(51, 2, 0), bomb);
        // Bomb 30001 takes 295 from each of the other three blocks and 300 from the ceiling.
        Assert.Equal(new[] { 105, 605, 205, 200 }, new[] { core.leftWall.crtLife, core.theCore.crtLife, core.rightWall.crtLife, core.theCeiling.crtLife });

        ModelMissile ice = new ModelMissile();
        ice.Init("30002", new Vector3(51, 2, 0));
        NotifyManager.RaiseEvent(EventTypes.MissileExplode, new Vector3(51, 2, 0), ice);
        // The ice bomb does no damage to the core and starts the frozen effect.
        Assert.Equal(605, core.theCore.crtLife);
        Assert.True(GameObject.Find("FrozenEffect(Clone)").GetComponent<ViewFrozenEffect>().eff.isPlaying);
        // Defense 5 is cut by half (to 3) for the next hits.
        Hit(core.theCore, 13);
        Assert.Equal(595, core.theCore.crtLife);
    }

    [Fact]
    public void LootFromTheCoreRoomReachesTheRecordAndItsLabels()
    {
        Battle.BuildField(8);
        UIGame game = Battle.Game();
        Battle.Start(3);

        // 255 damage less defence 5 is 250, which yields 75000 gold and 75000 crystal.
        Hit(CoreRoom().theCore, 255);
        ModelRecord record = ModelBattlefield.Instance.modelRecord;
        Assert.Equal(75000, record.SpoilsGoldGet);
        Assert.Equal(75000, record.SpoilsCrystalGet);
        // The spoils labels show what is left to take: 300000 less 75000 is 225000.
        Assert.Equal("225000", game.GetComponentInChildren<SpoilsSource>().spoilsGold._countLabel.text);
        Assert.Equal("225000", game.GetComponentInChildren<SpoilsSource>().spoilsWater._countLabel.text);
        Frames(15);
        // The player's own gold label shows the 75000 only after some frames, here 15.
        Assert.Equal("75000", game.GetComponentInChildren<SelfSource>().selfGold.crtCount.text);
    }

    [Fact]
    public void GoalsTimeOutAndTheCountdownEndsTheBattleInDefeat()
    {
        ManagerBattlefield field = Battle.BuildField(10);
        UIGame game = Battle.Game();
        Battle.Start(3);
        UILabel destroy = game.GameTarget.targetList[1].text;
        Assert.Equal("在120秒内摧毁整体建筑   0%/60%", destroy.text);

        // The archer tower falls, and the tower standing on it with it: 2 of the 11 buildings.
        ModelBattlefield.Instance.modelCastle.modelDefenseList[0].theCore.GetAttack(100000);
        // Two of the 11 buildings is 18.18%, shown as 18%.
        Assert.EndsWith("   18%/60%", destroy.text);
        // Frames of one second each pass the goal's 120 s, and the goal shows a timeout while the
        // battle goes on.
        Frames(121, 1f);
        Assert.EndsWith("   超时", destroy.text);
        Assert.Equal(GameState.GS_Game_Play, field.GetState);

        // 181 seconds in all pass the 180 s countdown, which ends the battle in defeat.
        Frames(60, 1f);
        Assert.Equal("0", game.GetComponentInChildren<Countdown>().lblNum.text);
        Assert.Equal(GameState.GS_Game_Over, field.GetState);
        // The result window appears only some frames after the end: here it is still hidden, and
        // it shows within 20 frames.
        Assert.False(IsShown(WindowID.WindowID_Result));
        Frames(20);
        GameObject result = Window(WindowID.WindowID_Result).gameObject;
        Assert.True(result.activeSelf);
        Assert.True(GameUtility.FindDeepChild(result, "Battle/Fail").gameObject.activeSelf);
        // A lost level saves no stars: the key "10" stays unset.
        Assert.Equal(-1, PlayerPrefs.GetInt("10", -1));

        // Restart tapped while the window still slides in: it goes with the old scene.
        Click(GameUtility.FindDeepChild(result, "Battle/Restart").gameObject);
        Frames(10);
        Assert.False(result.activeSelf);
        // Comparing with null this way is true for a destroyed Unity object, so the field went
        // with the old scene.
        Assert.True(field == null);
    }

    [Fact]
    public void BossBarFollowsTheBossLife()
    {
        // Level 9 replayed: no tutorial over the battle.
        PlayerPrefs.SetInt("AC_Small_Level", 10);
        Battle.BuildField(9);
        BossHPBarControl bar = GameUtility.FindDeepChild<BossHPBarControl>(Battle.Game().gameObject, "Top/BossHp");
        Assert.Equal("3", bar.HPLabel.text);
        Assert.Equal("icon_GeBulin", bar.HeadIcon.spriteName);
        Battle.Start(3);

        ModelUnit boss = ModelBattlefield.Instance.modelCastle.modelMilitoryList[0];
        // 1505 damage against the boss halves its bar; the HP label follows only after some
        // frames.
        NotifyManager.RaiseEvent(EventTypes.UnitAttackUnit, boss, 1505);
        Assert.Equal(0.5f, bar.HPBar.value, 3);
        Frames(30);
        Assert.Equal("2", bar.HPLabel.text);
    }

    [Fact]
    public void WonBattleEndsOnceSavesStarsAndRewardsAndUnlocksTheNextLevel()
    {
        ManagerBattlefield field = Battle.BuildField(7);
        Battle.Start(3);
        Battle.Tap(30, 5);
        GameObject unit = GameObject.Find("PenguinWarrior(Clone)");

        // Five of the eight buildings: the core room and four towers (62% of the castle, 2 stars).
        foreach (ModelDefense defense in ModelBattlefield.Instance.modelCastle.modelDefenseList.GetRange(0, 4))
        {
            Hit(defense.theCore, 100000);
        }
        Hit(CoreRoom().theCore, 100000);
        Frames(1);
        // The state turns to game over on the frame after the core room falls.
        Assert.Equal(GameState.GS_Game_Over, field.GetState);
        Spine.AnimationState pose = unit.GetComponentInChildren<SkeletonAnimation>().state;
        Assert.Equal("win", pose.GetCurrent(0).animation.name);
        pose.SetAnimation(0, "idle", true);
        // A TimeOut after game over leaves the idle pose set by the test, so the end is handled
        // only once.
        NotifyManager.RaiseEvent(EventTypes.TimeOut);
        Frames(1);
        Assert.Equal("idle", pose.GetCurrent(0).animation.name);

        Frames(25);
        GameObject result = Window(WindowID.WindowID_Result).gameObject;
        Assert.True(result.activeSelf);
        Assert.True(GameUtility.FindDeepChild(result, "Battle/Victory").gameObject.activeSelf);
        // Stars are saved under the level's number, 2 here, and the reward of 15 goes to item
        // 50000 and to the money label.
        Assert.Equal(2, PlayerPrefs.GetInt("7"));
        Assert.Equal(15, PlayerPrefs.GetInt("50000"));
        Assert.Equal(1, PlayerPrefs.GetInt("30001"));
        // The next level, 8, is unlocked.
        Assert.Equal(8, LevelManager.Instance.ActiveLevel);
        Assert.Equal("+15", GameUtility.FindDeepChild<UILabel>(result, "Battle/jiangli/moneyIcon/moneyText").text);
    }

    [Fact]
    public void ReturnMapDropsTheBattleAndLoadsTheLevelMap()
    {
        Battle.BuildField(8);
        NotifyManager.RaiseEvent(EventTypes.ReturnMap);
        Frames(5);

        Assert.Equal("SceneLevel", Application.loadedLevelName);
        // Returning to the map drops the castle model.
        Assert.Null(ModelBattlefield.Instance.modelCastle);
        NotifyManager.RaiseEvent(EventTypes.ChangeAttackID, 30001);
        // After the battle is dropped, ChangeAttackID is ignored and AttackID stays 0.
        Assert.Equal(0, ModelBattlefield.Instance.AttackID);
    }
}
