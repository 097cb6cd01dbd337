/*
 * Drives the main menu through the bag, settings, treasure chest, gift box and quit dialogue by
 * tapping controls found by path. After each step it checks that the saved profile, the in-memory
 * profile and what the UI shows agree. Tests that call EngineHost.Quit and then Launch check that
 * state outlives a restart. Between those two calls, the chest test writes LastChestOpen to
 * PlayerPrefs to fake an earlier opening. Credit reads the expected totals from the reward items
 * while they are still shown, and AssertCredited later compares all three sources with them.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    static string Text(string path) => Controls.Find<Text>(path).text;

    /// <summary>
    /// Adds the quantity text of each reward to the current gold or diamonds by its type. For
    /// example, gold 1000 and diamonds 100 with gold rewards 50 and 20 and a diamond reward 3 give
    /// [1070, 103].
    /// </summary>
    static int[] Credit(System.Collections.Generic.IEnumerable<ItemTreasure> rewards)
    {
        int Sum(ItemType type) => rewards.Where(r => r.receiveType == type).Sum(r => int.Parse(r.m_txtQuantity.text));
        return new[] { Profile.user_Gold + Sum(ItemType.Gold), Profile.user_Diamond + Sum(ItemType.Diamond) };
    }

    /// <summary>
    /// Waits 1.5 s of simulated time before reading, as the launch test does before reading the top
    /// bar. Then the saved values, the profile values and the top-bar texts must all equal the
    /// expected pair.
    /// </summary>
    static void AssertCredited(int[] expected)
    {
        EngineHost.Run(1.5f);
        Assert.Equal(expected, new[] { Saved.user_Gold, Saved.user_Diamond });
        Assert.Equal(expected, new[] { Profile.user_Gold, Profile.user_Diamond });
        Assert.Equal(expected.Select(v => v.ToString()), new[] { Text("TopBar/m_TxtGold"), Text("TopBar/m_TxtDiamond") });
    }

    /// The bag lists owned items (again after a purchase, once each), equips board, hat and scarf, switches gender, removes accessories.
    [Fact]
    public void BagEquipsItemsSwitchesGenderAndRemovesAccessories()
    {
        Launch();
        Tap("btnBag");
        Assert.Equal("Player", Text("userName"));
        Tap("backButton");
        // Items are added to the in-memory profile without buying them. The reopened bag must list
        // them after the default board, in the order they were added.
        Profile.itemsInBag.AddRange(new[] { "surf_gold_6", "hat_1", "scarf_1" });
        Tap("btnBag");
        var contents = Controls.Find<Bag_ItemsList>("ItemsList").m_contents;
        Assert.Equal(new[] { "surf_default", "surf_gold_6", "hat_1", "scarf_1" }, contents.Cast<Transform>().Select(t => t.name));
        // Each entry is named after its item, and its icon sprite carries the same name.
        Assert.All(contents.Cast<Transform>(), t => Assert.Equal(t.name, t.GetComponent<SurfItems>().icon.sprite.name));

        Tap("surf_gold_6/btnItem");
        Tap("hat_1/btnItem");
        Tap("scarf_1/btnItem");
        var env = Environment.Instance;
        Assert.Equal(new[] { "surf_gold_6", "hat_1", "scarf_1" }, new[] { Saved.surfID, Saved.headItemID, Saved.scarfID });
        Assert.Equal("surf_gold_6", env.m_surf.sprite.name);
        Assert.All(env.sprHeadItem, r => Assert.Equal("hat_1", r.sprite.name));
        Assert.All(env.sprScarf, r => Assert.Equal("scarf_1", r.sprite.name));
        Assert.Equal("hat_1", Bag.Instance.userInfo.imgHeadItem.sprite.name);

        Tap("gender_0/btnChange");
        Assert.Equal(0, Saved.gender);
        Assert.True(env.penguins[0].activeSelf && !env.penguins[1].activeSelf);
        Assert.Equal("go_0", MainMenu.Instance.imgGo.sprite.name);

        Tap("btnRemoveItem");
        // Removing accessories clears the head item and scarf to empty strings but keeps the
        // board, as checked below.
        Assert.Equal(new[] { "", "" }, new[] { Saved.headItemID, Saved.scarfID });
        Assert.All(env.sprHeadItem.Concat(env.sprScarf), r => Assert.Null(r.sprite));
        Assert.False(Bag.Instance.userInfo.imgHeadItem.gameObject.activeSelf);
        Assert.Equal("surf_gold_6", Saved.surfID);
    }

    /// Vietnam and sound off are saved and applied, back re-enables the menu, a later launch keeps them; sound on again.
    [Fact]
    public void SettingsLanguageAndSoundAreSavedAndApplied()
    {
        Launch();
        Tap("btnSettings");
        Assert.False(Controls.Find<Button>("btnShop").IsInteractable());
        // A null result from Controls.Set is taken as the value having been applied.
        Assert.Null(Controls.Set("m_Drop", "Vietnam"));
        Assert.Null(Controls.Set("m_Off", "true"));
        EngineHost.Run(0.5f);
        Assert.Equal("Cài đặt", Text("Panel/Title"));
        Assert.Equal(Language.Country.Vietnam, Saved.country);
        Assert.Equal(0, Saved.sound);
        Assert.Equal(0f, AudioListener.volume);
        Tap("DialogueSetting/backBtton");
        Assert.False(Dialogue(DialogueString.settingDlg));
        Assert.True(Controls.Find<Button>("btnShop").IsInteractable());
        Assert.All(Controls.Active<ConvertLanguage>(), c => Assert.Equal(c.languages.vietnamese, c.contents.text));
        Assert.Equal("Đi", Text("txtGo"));

        EngineHost.Quit();
        Launch();
        Assert.Equal("Đi", Text("txtGo"));
        Assert.Equal(0f, AudioListener.volume);
        Tap("btnSettings");
        // Index 1 of the language dropdown is the Vietnam choice saved before the restart.
        Assert.Equal(1, Controls.Find<Dropdown>("m_Drop").value);
        Assert.Null(Controls.Set("m_On", "true"));
        Assert.Equal(1, Saved.sound);
        Assert.Equal(1f, AudioListener.volume);
    }

    /// Open a ready chest, credit three rewards, locked price by the time left, too few diamonds, open now.
    [Fact]
    public void TreasureChestRewardsLockAndOpenNow()
    {
        Launch();
        var chest = ChestTimer.Instance;
        Assert.Equal("", chest.m_ChestTimer.text);
        Tap("chestButton", 3f);
        Assert.True(Dialogue(DialogueString.treasureDlg));
        // The wall clock may not have moved a millisecond since the open: the whole hour is left then.
        Assert.Matches("^(1h 00m|0h 59m) ", chest.m_ChestTimer.text);
        var rewards = Treasure.Instance.m_rewardList.Select(r => r.GetComponent<ItemTreasure>()).ToList();
        Assert.Equal(3, rewards.Count);
        // Computed while the treasure dialogue still shows its rewards and before they are
        // credited.
        var expected = Credit(rewards);
        Tap("DialogueTreasure/backBtton", 0.1f);
        Controls.Tap("DialogueTreasure/backBtton");
        AssertCredited(expected);

        int diamonds = Profile.user_Diamond;
        // Only the in-memory diamonds drop to 5, so the saved value stays at the old count, as
        // checked below.
        Profile.user_Diamond = 5;
        Tap("chestButton");
        Assert.True(Dialogue(DialogueString.warningTreasureDlg));
        int price = int.Parse(Text("DialogueWarningTreasure/m_TxtDiamond"));
        // The price is 20 diamonds per hour left, truncated. With 3599 s left, 3599 * 20 / 3600 =
        // 19.99, which gives 19; with a full hour it gives 20.
        Assert.Equal((int)(chest.secondsWait * 20 / 3600), price);
        Assert.InRange(price, 19, 20);
        Tap("btnOpenNow");
        // With 5 diamonds, fewer than the price, the warning dialogue opens and nothing is spent.
        Assert.True(Dialogue(DialogueString.warningBuyDlg));
        Assert.Equal(5, Profile.user_Diamond);
        Assert.Equal(diamonds, Saved.user_Diamond);
        Assert.False(chest.IsChestReady());

        Profile.user_Diamond = diamonds;
        EngineHost.Quit();
        // Written while the engine is stopped, so the next launch reads a chest opened 30 minutes
        // ago.
        PlayerPrefs.SetString("LastChestOpen", (System.DateTime.Now.Ticks - System.TimeSpan.TicksPerMinute * 30).ToString());
        Launch();
        Assert.Matches("^0h (29|30)m", ChestTimer.Instance.m_ChestTimer.text);
        Tap("chestButton");
        price = int.Parse(Text("DialogueWarningTreasure/m_TxtDiamond"));
        // 1800 s left gives 10. If one second has passed, 1799 * 20 / 3600 truncates to 9.
        Assert.InRange(price, 9, 10);
        Tap("btnOpenNow");
        Assert.Equal(diamonds - price, Saved.user_Diamond);
        Assert.False(Dialogue(DialogueString.warningBuyDlg));
        // A blank timer means the chest is ready again, so the next tap opens the treasure
        // dialogue.
        Assert.Equal("", ChestTimer.Instance.m_ChestTimer.text);
        Tap("chestButton");
        Assert.True(Dialogue(DialogueString.treasureDlg));
    }

    // Counted on the wall clock: where no millisecond has passed since the lock, all five minutes are left.
    const string FiveMinutesOrLess = @"^(5m 00s|[0-4]m [0-5]\ds)$";

    /// The ready gift box plays an ad, one picked chest's reward is credited, then the box stays locked with a countdown.
    [Fact]
    public void GiftBoxAdLuckyChestAndLock()
    {
        Launch();
        var box = GiftBoxTimer.Instance;
        Assert.True(box.btnGiftBox.IsInteractable());
        Tap("btnGiftBox");
        Assert.Equal(1, RewardBasedVideoAd.ShownCount);
        Assert.True(Dialogue(DialogueString.luckyChestGame));
        // The countdown starts as soon as the ad plays, before a chest is picked.
        Assert.Matches(FiveMinutesOrLess, box.m_GiftTimer.text);
        Tap("chest_1");
        var rewards = Controls.Find<DialogLuckyChest>(DialogueString.luckyChestGame).GetComponentsInChildren<ItemTreasure>();
        Assert.Single(rewards);
        // Once one chest is picked, the others are disabled, so only one reward is credited.
        Assert.False(Controls.Find<Button>("chest_2").IsInteractable());
        var expected = Credit(rewards);
        Tap("DialogueLuckyChest/backBtton", 0.1f);
        Controls.Tap("DialogueLuckyChest/backBtton");
        AssertCredited(expected);
        Assert.False(Dialogue(DialogueString.luckyChestGame));
        Assert.True(Controls.Find<Button>("btnShop").IsInteractable());
        Assert.False(box.btnGiftBox.IsInteractable());
        Assert.Matches(FiveMinutesOrLess, box.m_GiftTimer.text);

        // The lock must hold across a fresh launch.
        Launch();
        Assert.False(GiftBoxTimer.Instance.btnGiftBox.IsInteractable());
    }

    /// Escape on menu screens opens the quit dialogue; Cancel closes it; OK quits.
    [Fact]
    public void EscapeOpensQuitDialogueCancelAndOk()
    {
        Launch();
        // The key is held for one frame; the dialogue is read after 1.5 s of simulated time.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1.5f);
        Assert.True(Dialogue(DialogueString.quitDlg));
        Tap("DialogueQuit/btnCancel");
        Assert.False(Dialogue(DialogueString.quitDlg));
        Assert.False(EngineHost.QuitRequested);

        Tap("btnBag");
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1.5f);
        // Escape opens the quit dialogue over the bag as well, without leaving the bag screen.
        Assert.Equal(Screens.bag, Screen);
        Assert.True(Dialogue(DialogueString.quitDlg));
        Tap("DialogueQuit/btnOk");
        Assert.True(EngineHost.QuitRequested);
    }
}
