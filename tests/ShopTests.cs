/*
 * Checks the item shop scene. last_reference_and_price selects an item by reference and sets its
 * price, with a flag that chooses emeralds over gold. buy then spends that money, saves the item
 * as owned and wears it on the shown kitten. Shop and Kitten are looked up again on each use
 * because every test loads the shop scene anew.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    static PanelShopScript Shop => Game.Get<PanelShopScript>("Panel_shop");

    static KittenCustomizeScript Kitten => Shop.kitten.GetComponent<KittenCustomizeScript>();

    [Fact]
    public void Buying_a_hat_with_gold_takes_the_price_and_wears_it()
    {
        Game.Load("shop", ("nbr_day", 2), ("_gold", 250));
        // Reference 6 at 100 gold, with 250 saved, leaves 150 after the buy and sets all_stuff_6
        // and task_3.
        Shop.last_reference_and_price(6, 100, false);
        Assert.True(Shop.price_and_buy.activeSelf);
        Assert.Equal("100", Shop.price_label.text);
        Assert.Equal("gold_piece", Shop.sprite_money.spriteName);

        Shop.buy();
        Assert.Equal(150, Game.Settings.gold);
        Assert.False(Shop.price_and_buy.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("all_stuff_6"));
        Assert.True(Kitten.stuff[6].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("task_3"));
    }

    [Theory]
    [InlineData(13, 4, "Day 5")]
    [InlineData(13, 5, null)]
    [InlineData(6, 1, "Day 2")]
    [InlineData(21, 9, "Day 10")]
    [InlineData(21, 10, null)]
    [InlineData(4, 1, null)]
    public void Items_are_locked_until_their_day(int reference, int day, string lockLabel)
    {
        // The cases give the unlock day per reference: 13 opens on day 5, 6 on day 2 and 21 on day
        // 10, while 4 is not locked even on day 1.
        Game.Load("shop", ("nbr_day", day));
        Shop.last_reference_and_price(reference, 40, true);
        Assert.Equal(lockLabel != null, Shop.button_day.activeSelf);
        Assert.Equal(lockLabel == null, Shop.button_buy.activeSelf);
        Assert.Equal(lockLabel == null, Shop.price_and_buy.activeSelf);
        if (lockLabel != null)
            Assert.Equal(lockLabel, Shop.label_day.text);
    }

    [Theory]
    [InlineData(13)]
    [InlineData(-1)]
    public void Owned_items_are_worn_at_once_without_a_price(int reference)
    {
        // all_stuff_13 marks reference 13 as owned. With stuff_0_0 saved as 2, the test expects
        // stuff[2] to show along with stuff[13] only when 13 is selected. Reference -1 shows
        // neither.
        Game.Load("shop", ("nbr_day", 5), ("_gold", 500), ("all_stuff_13", 1), ("stuff_0_0", 2));
        Shop.last_reference_and_price(reference, 100, false);
        Assert.False(Shop.price_and_buy.activeSelf);
        Assert.Equal(reference == 13, Kitten.stuff[13].activeSelf);
        Assert.Equal(reference == 13, Kitten.stuff[2].activeSelf);
        Assert.Equal(500, Game.Settings.gold);
    }

    [Theory]
    [InlineData(true, "Panel_InApp", "Panel_InApp_gold")]
    [InlineData(false, "Panel_InApp_gold", "Panel_InApp")]
    public void Short_of_money_opens_the_matching_shop_and_takes_nothing(bool emerald, string opened, string closed)
    {
        Game.Load("shop", ("nbr_day", 10), ("_gold", 50), ("_emerald", 50));
        // Reference 0 at 100 costs more than the 50 of either money. buy then opens the gem shop
        // for emeralds or the gold shop for gold, and saves nothing.
        Shop.last_reference_and_price(0, 100, emerald);
        Shop.buy();
        Game.Wait(1);
        Assert.True(Game.IsOpen(opened));
        Assert.False(Game.IsOpen(closed));
        Assert.Equal(50, Game.Settings.gold);
        Assert.Equal(50, Game.Settings.emerald);
        Assert.Equal(0, PlayerPrefs.GetInt("all_stuff_0"));
    }

    [Fact]
    public void Emeralds_buy_for_the_second_kitten_and_a_sleeping_kitten_is_hidden()
    {
        // sleep0 set to 1 shows the first kitten's side as icon_sleep, and the shop opens on
        // reference 1.
        Game.Load("shop", ("_kitten_count", 2), ("nbr_day", 5), ("_emerald", 50), ("sleep0", 1));
        Assert.Equal(1, Kitten.reference);
        Assert.Equal("icon_sleep", Shop.sprite_side[0].spriteName);
        Shop.last_reference_and_price(13, 30, true);
        Shop.buy();
        // Paying 30 emeralds leaves 20, and the item is saved under stuff_1_2.
        Assert.Equal(20, Game.Settings.emerald);
        Assert.Equal(13, PlayerPrefs.GetInt("stuff_1_2"));

        // Selecting the sleeping first kitten hides both the kitten and the buy group.
        Shop.select_first_kitten();
        Assert.Equal(0, Kitten.reference);
        Assert.False(Shop.kitten.activeSelf);
        Assert.False(Shop.parent_buy.activeSelf);
    }
}
