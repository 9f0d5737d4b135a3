/*
 * Exercises the two bonus shops and the character colour tools from the main menu. The slider shop
 * shows one upgrade at a time, with previous and next buttons and an index saved in PlayerPrefs.
 * The list shop gives each bonus its own row, buy button and level marks. Buying takes the price
 * from money and stores the bonus value and level, and a buy without enough money changes the
 * label for about three seconds. The colour tests write and read per-character, per-part colour
 * channels in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void SliderShopSellsUpgradesUntilMaxLevel()
    {
        Game.Start();
        // One Next click slides the items by 5 on x, so ScoreX2 sits at 0 and CoinsX2 at -5 once
        // the slide has had 3 s.
        Game.Do("send ShopControllerBonuses StartShopBonuses", "click ButtonNext_bonuses", "wait 3");
        Assert.True(Game.Obj("PanelShopBonuses").activeSelf);
        Assert.Equal(0, Game.Position("ScoreX2").x, 1);
        Assert.Equal(-5, Game.Position("CoinsX2").x, 1);
        Assert.Equal("Level 1\nPrice: 100", Game.Text("TextPrice_bonuses"));
        Assert.Equal("0", Game.Text("TextMoney_bonuses"));

        // With 0 money the buy shows the warning, and 3.1 s later the price text comes back.
        Game.Do("click ButtonBuy_bonuses");
        Assert.Equal("Not Enough Money!", Game.Text("TextPrice_bonuses"));
        Host.Run(3.1f);
        Assert.Equal("Level 1\nPrice: 100", Game.Text("TextPrice_bonuses"));

        PlayerPrefs.SetInt("money", 1000);
        // The first level costs 100 and sets ScoreX2 to 10; the next two cost 200 and 300, so 900
        // - 500 = 400, ScoreX2 ends at 15 and max level hides the buy button.
        Game.Do("click ButtonBuy_bonuses");
        Assert.Equal(900, Game.Money);
        Assert.Equal(1, PlayerPrefs.GetInt("ScoreX2_level"));
        Assert.Equal(10, PlayerPrefs.GetInt("ScoreX2"));
        Assert.Equal("Level 2\nPrice: 200", Game.Text("TextPrice_bonuses"));
        Game.Do("click ButtonBuy_bonuses", "click ButtonBuy_bonuses");
        Assert.Equal(400, Game.Money);
        Assert.Equal(15, PlayerPrefs.GetInt("ScoreX2"));
        Assert.Equal("Max Level!", Game.Text("TextPrice_bonuses"));
        Assert.False(Game.Obj("ButtonBuy_bonuses").activeSelf);
    }

    [Fact]
    public void SliderIndexStaysInRangeAndIsKept()
    {
        Game.Start();
        // Prev at index 0 stays 0 and five Next clicks stop at 3, so the saved index is held to 0
        // through 3.
        Game.Do("send ShopControllerBonuses StartShopBonuses", "click ButtonPrev_bonuses");
        Assert.Equal(0, PlayerPrefs.GetInt("sliderCounterBonus"));
        for (int i = 0; i < 5; i++) Game.Do("click ButtonNext_bonuses");
        Assert.Equal(3, PlayerPrefs.GetInt("sliderCounterBonus"));
        Game.Do("click ButtonPrev_bonuses");
        Assert.Equal(2, PlayerPrefs.GetInt("sliderCounterBonus"));
        // After a menu restart the saved index 2 is used again, which brings shield to x 0.
        Game.Do("scene mainmenu", "wait 0.1", "send ShopControllerBonuses StartShopBonuses", "wait 3");
        Assert.Equal(0, Game.Position("shield").x, 1);
    }

    [Fact]
    public void ListShopSellsEachBonusUpToItsLastLevel()
    {
        Game.Start();
        Game.Do("send ShopControllerBonusesLlider StartShopBonuses");
        // Each row's buy button shows the next price, and the level marks stay off until something
        // is bought.
        Assert.Equal("100", Game.Text("ButtonBuy_shield", "Text"));
        Assert.False(Game.Child("ShopElement_shield", "Level_1").activeSelf);

        Game.Do("click ButtonBuy_shield");
        Assert.Equal("No Money", Game.Text("ButtonBuy_shield", "Text"));
        Host.Run(3.1f);
        Assert.Equal("100", Game.Text("ButtonBuy_shield", "Text"));

        PlayerPrefs.SetInt("money", 1000);
        // The first shield level costs 100: 1000 becomes 900, the value becomes 10 and only the
        // Level_1 mark turns on.
        Game.Do("click ButtonBuy_shield");
        Assert.Equal(900, Game.Money);
        Assert.Equal(10, PlayerPrefs.GetInt("shield"));
        Assert.Equal(1, PlayerPrefs.GetInt("shield_level"));
        Assert.True(Game.Child("ShopElement_shield", "Level_1").activeSelf);
        Assert.False(Game.Child("ShopElement_shield", "Level_2").activeSelf);
        Assert.Equal("200", Game.Text("ButtonBuy_shield", "Text"));
        Assert.Equal("900", Game.Text("TextMoney_bonuses"));

        // Levels 2 and 3 cost 200 and 300, so money ends at 400; the third click at level 3 only
        // shows Max, and turbo's row is unaffected.
        Game.Do("click ButtonBuy_shield", "click ButtonBuy_shield", "click ButtonBuy_shield");
        Assert.Equal(400, Game.Money);
        Assert.Equal(3, PlayerPrefs.GetInt("shield_level"));
        Assert.Equal("Max", Game.Text("ButtonBuy_shield", "Text"));
        Assert.Equal("100", Game.Text("ButtonBuy_turbo", "Text"));

        OnBonusForShop cheaper = new GameObject("turbo").AddComponent<OnBonusForShop>();
        cheaper.prices = new[] { 7, 8, 9 };
        cheaper.valuesToAdd = new[] { 6, 7, 8 };
        // AwakeStorePrices takes the prices and values from a bonus named turbo, so the next turbo
        // buy costs 7 (400 - 7 = 393) and stores 6.
        Game.Get<ShopControllerBonusesLlider>("ShopControllerBonusesLlider").AwakeStorePrices(cheaper);
        Game.Do("click ButtonBuy_turbo");
        Assert.Equal(393, Game.Money);
        Assert.Equal(6, PlayerPrefs.GetInt("turbo"));
    }

    [Fact]
    public void PickedColourTintsThePartOfTheSelectedCharacter()
    {
        Game.Start();
        // With character 1 selected and the head part chosen, the picked colour goes to player1's
        // hair and its green is saved under player1hair_g, while the body keeps green 1.
        ShopControllerPlayers.instance.sliderCounter = 1;
        Game.Do("click ButtonHead");
        Game.Get<ColorPicker>("Picker 2.0").CurrentColor = new Color(0.2f, 0.4f, 0.6f);
        Host.Step();
        Color hair = Game.Obj("player1").transform.Find("hair").GetComponent<Renderer>().material.color;
        Assert.Equal(0.4f, hair.g);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("player1hair_g"));
        Assert.Equal(1, Game.Obj("player1").transform.Find("body").GetComponent<Renderer>().material.color.g);
    }

    [Fact]
    public void StartColoursAreEachCharactersDefaultsOrTheSavedOnes()
    {
        Game.Start();
        ColorWorker worker = Game.Get<ColorWorker>("ColorWorker");
        Renderer Part(string player, string part) => Game.Obj(player).transform.Find(part).GetComponent<Renderer>();
        // Without saved values each character gets its own defaults: player0's body green is
        // 185/255 and player1's hair blue is about 0.467.
        worker.ApplyStartColor(Game.Obj("player0").transform, "body");
        Assert.Equal(185 / 255f, Part("player0", "body").material.color.g, 3);
        worker.ApplyStartColor(Game.Obj("player1").transform, "hair");
        Assert.Equal(0.466666f, Part("player1", "hair").material.color.b, 3);
        // The body's default red is 0; applying it leaves the saved hair alone.
        PlayerPrefs.SetFloat("player1hair_g", 0.2f);
        worker.ApplyStartColor(Game.Obj("player1").transform, "body");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("player1hair_g"));
        // A saved red and green for player0's tail take the place of its default, giving green
        // 0.5.
        PlayerPrefs.SetFloat("player0tail_r", 0.5f);
        PlayerPrefs.SetFloat("player0tail_g", 0.5f);
        worker.ApplyStartColor(Game.Obj("player0").transform, "tail");
        Assert.Equal(0.5f, Part("player0", "tail").material.color.g);
    }
}
