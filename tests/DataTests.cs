/*
 * Starts the game's data managers from the shipped JSON files and checks what the jobs look up in
 * them: skins and icons, weapons and props, a new player's profile and its round trip through the
 * upload, a skin unlock, the shop's product ids, the language strings and the level table. Each
 * test clears the managers' static instances before and after, so the next getMe, or
 * xj_GameManager's Awake in StartGame, reads the files again. Dispose also gives back the language
 * and empties the product ids ui_MainScene sets.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The shipped data files (StreamingAssets/JsonData) read by the managers at the game's start and the lookups the jobs make on them.
public class DataTests : EngineTest
{
    /// <summary>
    /// The path a profile wearing the default skin points to, as both the skin table and the new
    /// player's defaults give it.
    /// </summary>
    const string DefaultPrefab = "Prefabs/Character/DaLuanDouMode/Character0/Characterdefult1";

    public DataTests() { ResetManagers(); }

    public override void Dispose()
    {
        ResetManagers();
        CommonConstants.m_LanguageType = E_LanguageType.简体中文;
        // The product ids are statics that ui_MainScene fills; emptied here so a later test does
        // not find them already set.
        ui_MainScene.product_1 = ui_MainScene.product_2 = ui_MainScene.product_3 = string.Empty;
        ui_MainScene.product_4 = ui_MainScene.product_5 = ui_MainScene.product_6 = string.Empty;
        base.Dispose();
    }

    // The managers load once per run of the game; each test starts them afresh.
    static void ResetManagers()
    {
        SetStatic(typeof(skinMgr), "g_skinMgr", null);
        // The skin list is a static of its own, not part of the instance: it is renewed too, or
        // the last test's skins and states would stay.
        skinMgr.skinDatas = new System.Collections.Generic.List<SkinData>();
        SetStatic(typeof(IconDataMgr), "g_IconDataMgr", null);
        SetStatic(typeof(ItemResDataMgr), "g_wd", null);
        SetStatic(typeof(PropsManager), "g_PropsManager", null);
        SetStatic(typeof(pingbiziMgr), "g_itemData", null);
        SetStatic(typeof(GameConfigMgr), "g_itemData", null);
        SetStatic(typeof(DataMgr), "g_itemData", null);
        SetStatic(typeof(Account), "g_logMgr", null);
        SetStatic(typeof(PSERVER.LevelControl), "g_RoomServerClientMgr", null);
    }

    // The game's start: xj_GameManager.Awake loads the shop data.
    static void StartGame() => new GameObject("xj_GameManager").AddComponent<xj_GameManager>();

    // What the profile upload (DataMgr.SaveData -> MasterServer.saveData) last sent.
    static string SentProfile() =>
        (string)typeof(MasterServer.saveData).GetField("m_olddata", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(MasterServer.saveData.getMe());

    [Fact]
    public void Start_LoadsSkinsAndIcons()
    {
        StartGame();
        skinMgr s = skinMgr.getMe();
        Assert.Equal(DefaultPrefab, s.GetPrefabPath("默认皮肤", 0));
        // The first color listed for the default skin is the first key of that skin's color map.
        Assert.Equal(s.GetAllColor("默认皮肤")[0], s.m_SkinMap["默认皮肤"].Keys.First());
        // UnLockSkin indexes by list position: ids are positions, and every skin has its looks and a named skill.
        for (int i = 0; i < skinMgr.skinDatas.Count; i++)
        {
            SkinData d = skinMgr.skinDatas[i];
            Assert.Equal(i, d.id);
            Assert.Same(d, s.m_skin[d.skinName]);
            Assert.NotEmpty(s.GetAllColor(d.skinName));
            Assert.NotEmpty(d.passive);
            Assert.NotEmpty(d.active);
        }
        // The unlock test reads positions 10 and 11, so the list must reach past them.
        Assert.True(skinMgr.skinDatas.Count > 11);

        IconDataMgr icons = IconDataMgr.getMe();
        Assert.Equal("infoicon/2", icons.map["icon/2"]);
        Assert.Equal("icon/2", icons._map_yuan_fang["infoicon/2"]);
        // A random head icon is drawn from the info-icon side: a key of the reverse map, as
        // infoicon/2 is.
        Assert.Contains(icons.InitRandomIconPath(), icons._map_yuan_fang.Keys);
    }

    [Fact]
    public void Start_LoadsWeaponsAndProps()
    {
        StartGame();
        ItemResDataMgr items = ItemResDataMgr.getMe();
        Assert.Equal(E_WeaponType.GoldHoop, items.GetWeapon("201"));
        // An id with no weapon gives None rather than throwing; a weapon type past the named ones
        // gives an empty name, and an unknown gift's price is -1.
        Assert.Equal(E_WeaponType.None, items.GetWeapon("5"));
        Assert.Equal("gun_fanbao", items.GetWeaponName(E_WeaponType.gun_fanbao));
        Assert.Equal(string.Empty, items.GetWeaponName(E_WeaponType.e_weapon_num));
        Assert.Equal(-1, items.GetitemPrice("gift", "1"));
        Assert.Equal(new[] { E_WeaponType.gun_fanbao, E_WeaponType.SpaceGun, E_WeaponType.Shooter, E_WeaponType.gun_laser }, items.Getzhuwuqi());
        Assert.Equal(new[] { E_WeaponType.GoldHoop }, items.Getfuwuqi());
        // Both award draws give Shooter with the shipped data, so they can be checked as exact
        // values.
        Assert.Equal(E_WeaponType.Shooter, items.RandomWeaponAwardWiNormal());
        Assert.Equal(E_WeaponType.Shooter, items.RandomWeaponAwardWiLuxury());

        PropsManager props = PropsManager.getMe();
        Assert.Equal(PropType.Small, props.GetPropDataByid("1").PropType);
        Assert.Equal("2", props.GetIdByType(PropType.FlyMecha));
        Assert.Equal(string.Empty, props.GetIdByType(PropType.None));
        // By list position: position 0 is the big potion, and a position one past the end gives
        // None.
        Assert.Equal(PropType.Big, props.GetPropType(0));
        Assert.Equal(PropType.None, props.GetPropType(props.props.Count));

        // Text with no shielded word comes back unchanged.
        Assert.Equal("abc", pingbiziMgr.ShieldKeyWords("abc"));
    }

    // A new player (the login server sends no profile) gets DefultData.json; the upload, sent back at the next login, restores it.
    [Fact]
    public void NewPlayerProfile_FromDefaults_SurvivesUploadAndReload()
    {
        StartGame();
        Account.getMe().setPlayId(123);
        // Loading from an empty string makes the profile from the defaults and uploads it.
        DataMgr.getMe().LoadData(string.Empty);

        global::Data d = DataMgr.getMe().m_Data;
        Assert.Equal(DefaultPrefab, d.m_CharacterPfbPath);
        Assert.Equal("0_1", Account.getMe().m_pifudata);
        Assert.Equal(0, d.m_Skin_ColorMap["0"]);
        // Only the first skin is worn; the second stays unowned.
        Assert.Equal(SkinState.e_ChuanDai, skinMgr.skinDatas[0].SkinState);
        Assert.Equal(SkinState.None, skinMgr.skinDatas[1].SkinState);
        Assert.Contains(d.m_CurIconPath, IconDataMgr.getMe()._map_yuan_fang.Keys);
        Assert.Equal(d.m_CurIconPath, Account.getMe().m_touxiang);
        Assert.Equal("游客123", Account.getMe().getPlayerName());
        Assert.Equal(EControllerMode.e_SlidingSceenController, d.m_ControllerMode);
        Assert.Equal(ESnipermode.e_SnipermodeAutomatic, d.m_Sniperstate);

        string sent = SentProfile();
        // The upload holds the profile as LitJson writes it, character for character.
        Assert.Equal(JsonOf(d), sent);
        // The profile, head icon and music volume are wiped first, so the asserts after the reload
        // show what it restored.
        DataMgr.getMe().m_Data = new global::Data();
        Account.getMe().m_touxiang = "默认";
        AudioMgr.getMe().m_BgSoundSize = 0f;
        DataMgr.getMe().LoadData(sent);

        global::Data back = DataMgr.getMe().m_Data;
        Assert.NotSame(d, back);
        Assert.Equal(DefaultPrefab, back.m_CharacterPfbPath);
        Assert.Equal(d.m_CurIconPath, Account.getMe().m_touxiang);
        Assert.Equal("0_1", Account.getMe().m_pifudata);
        Assert.Equal(SkinState.e_ChuanDai, back.m_Skin_SkinStateMap["默认皮肤"]);
        // The volume comes back at 1 from the profile, though it was set to 0 before the reload.
        Assert.Equal(1f, AudioMgr.getMe().m_BgSoundSize);
        Assert.Equal(0, back.m_admobpifu.ALLWitchNum);
        // Equal JSON: every field the mapper writes came back the same.
        Assert.Equal(JsonOf(d), JsonOf(back));
    }

    static string JsonOf(object d) => LitJson.JsonMapper.ToJson(d);

    // The ad reward (AdMobMgr) unlocks skin 10: the shop list, the profile and the upload all carry it.
    [Fact]
    public void UnLockSkin_MarksBoughtInListAndProfile_AndUploads()
    {
        StartGame();
        Account.getMe().setPlayId(7);
        DataMgr.getMe().LoadData(string.Empty);

        // Indexed by list position, which the start test proved equals each skin's id.
        skinMgr.getMe().UnLockSkin(10);

        string name = skinMgr.skinDatas[10].skinName;
        Assert.Equal(SkinState.e_GouMai, skinMgr.skinDatas[10].SkinState);
        Assert.Equal(SkinState.e_GouMai, DataMgr.getMe().m_Data.m_Skin_SkinStateMap[name]);
        // Only the unlocked skin changes: the worn default keeps its state and the next skin stays
        // unowned.
        Assert.Equal(SkinState.e_ChuanDai, skinMgr.skinDatas[0].SkinState);
        Assert.Equal(SkinState.None, skinMgr.skinDatas[11].SkinState);
        // The unlock also uploads the whole profile.
        Assert.Equal(JsonOf(DataMgr.getMe().m_Data), SentProfile());
    }

    // The shop's purchase start takes the product ids from GameConfig.json.
    [Fact]
    public void MainSceneIapStart_TakesProductIdsFromGameConfig()
    {
        // Adding the component runs its purchase start at once; the ids are read with no frame
        // run.
        new GameObject("ui_MainScene").AddComponent<ui_MainScene>();

        string[] ids = { ui_MainScene.product_1, ui_MainScene.product_2, ui_MainScene.product_3,
                         ui_MainScene.product_4, ui_MainScene.product_5, ui_MainScene.product_6 };
        Assert.All(ids, id => Assert.False(string.IsNullOrEmpty(id)));
        // Six ids, no two alike.
        Assert.Equal(6, ids.Distinct().Count());
        Assert.Equal(GameConfigMgr.getMe().m_gameConfig.m_AndroidProduct_3.ChineseString, ui_MainScene.product_3);
    }

    [Fact]
    public void GameConfigString_FollowsLanguage_UnknownFallsBackToChinese()
    {
        GameConfigData c = new GameConfigData { ChineseString = "zh", EnglishString = "en", JapaneseString = "ja", KoreanString = "ko" };
        Assert.Equal("zh", GameConfigMgr.GetString(c));
        CommonConstants.m_LanguageType = E_LanguageType.English;
        Assert.Equal("en", GameConfigMgr.GetString(c));
        CommonConstants.m_LanguageType = E_LanguageType.わご;
        Assert.Equal("ja", GameConfigMgr.GetString(c));
        CommonConstants.m_LanguageType = E_LanguageType.한글;
        Assert.Equal("ko", GameConfigMgr.GetString(c));
        // A value outside the named languages falls to the Chinese string.
        CommonConstants.m_LanguageType = (E_LanguageType)99;
        Assert.Equal("zh", GameConfigMgr.GetString(c));
    }

    // level_config.json (read through FileMgr.readFile) gives the experience per level, up to its last level.
    [Fact]
    public void LevelControl_ReadsLevelConfig()
    {
        PSERVER.LevelControl lc = PSERVER.LevelControl.getMe();
        // The table ends at level 30; asking for the next level is a dictionary miss and throws.
        Assert.Equal(30, lc.m_max_level);
        Assert.Equal(200f, lc.GetMaxExpByLevel(2));
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => lc.GetMaxExpByLevel(31));
    }
}
