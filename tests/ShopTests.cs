using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : World
{
    static string Text(string path) => Controls.Find<Text>(path).text;

    static bool Bought(string id) => Controls.Find<Item>(id).m_Bought.activeSelf && !Controls.Find<Item>(id).btnBuy.interactable;

    void OpenShop()
    {
        Launch();
        Tap("btnShop");
    }

    [Fact] // A gold purchase through the confirm dialogue takes the price, bags the item and shows it bought
    public void BuyWithGold()
    {
        OpenShop();
        Tap("surf_gold_6/btnBuy");
        Assert.True(Dialogue(DialogueString.buyDlg));
        Tap("DialogueBuy/btnYes");
        Assert.False(Dialogue(DialogueString.buyDlg));
        Assert.Equal(500, Saved.user_Gold);
        Assert.Equal("500", Text("m_TxtGold"));
        Assert.Contains("surf_gold_6", Saved.itemsInBag);
        Assert.True(Bought("surf_gold_6"));
        Assert.False(Bought("surf_gold_7"));
    }

    [Fact] // The detail dialogue shows the quantity of the item's type, not the previous item's
    public void DetailShowsQuantityPerType()
    {
        OpenShop();
        foreach (var (id, quantity) in new[] { ("pack_1", "5"), ("surf_gold_6", "1"), ("full_pack", "23"), ("hat_1", "1") })
        {
            Tap(id + "/btnItem");
            Assert.True(Dialogue(DialogueString.itemDetailDlg));
            Assert.Equal((id, quantity), (Text("DialogueItemDetail/txtName"), Text("DialogueItemDetail/txtQuantity")));
            Tap("DialogueItemDetail/btnCancel");
            Assert.False(Dialogue(DialogueString.itemDetailDlg));
        }
        Assert.Equal(1000, Saved.user_Gold);
    }

    [Fact] // Diamonds pay as gold does; too little opens the warning and takes and bags nothing
    public void NotEnoughOpensWarning()
    {
        OpenShop();
        Tap("surf_gold_7/btnBuy");
        Tap("DialogueBuy/btnYes");
        Assert.Equal(50, Saved.user_Diamond);
        Tap("pack_2/btnBuy");
        Tap("DialogueBuy/btnYes");
        Assert.True(Dialogue(DialogueString.warningBuyDlg));
        Assert.Equal((50, 1000), (Saved.user_Diamond, Saved.user_Gold));
        Assert.Equal("50", Text("m_TxtDiamond"));
        Assert.Equal(0, Saved.CountItemInBag("diamond", 1, 5));
        Assert.DoesNotContain("pack_2", Saved.itemsInBag);
        Assert.False(Bought("pack_2"));
        Tap("DialogueWarningBuy/btnWarningBuy");
        Assert.False(Dialogue(DialogueString.warningBuyDlg));
    }

    [Fact] // Pack 1 takes its price and adds five surfboards; the pack then shows bought
    public void Pack1AddsFiveSurfboards()
    {
        OpenShop();
        Tap("pack_1/btnBuy");
        Tap("DialogueBuy/btnYes");
        Assert.Equal(200, Saved.user_Gold);
        Assert.Equal(5, Saved.CountItemInBag("gold", 1, 5));
        Assert.Equal(5, Saved.surfBought);
        Assert.True(Bought("pack_1"));
    }

    [Fact] // Real money goes to the store: refused credits nothing; paid credits diamonds, the full pack and the in-app achievement
    public void RealMoneyThroughStore()
    {
        OpenShop();
        Tap("diamond_100/btnBuy");
        Tap("full_pack/btnBuy");
        Assert.Equal((100, 0), (Saved.user_Diamond, Saved.surfBought));
        Assert.False(Bought("full_pack"));
        Assert.Empty(PlayGames.Achievements());

        UnityPurchasing.SetPaidForTests(true);
        Tap("diamond_100/btnBuy");
        Assert.Equal(200, Saved.user_Diamond);
        Assert.Equal("200", Text("m_TxtDiamond"));
        Assert.Contains("ACHIEVEMENT_ID_BUY_IN_APP", PlayGames.Achievements());
        Tap("full_pack/btnBuy");
        Assert.Equal(200, Saved.user_Diamond);
        Assert.Equal((18, 5), (Saved.CountItemInBag("gold", 1, 18), Saved.CountItemInBag("diamond", 1, 5)));
        Assert.Equal(23, Saved.surfBought);
        Assert.True(Bought("full_pack"));
        Assert.True(Bought("pack_1") && Bought("pack_2"));
    }
}
