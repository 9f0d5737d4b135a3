/*
 * Checks that a track section fills each coin spot with one candy, links its coins, bonuses and
 * obstacles back to itself, and drops a crystal and then an ordinary bonus. It also checks that
 * hidden elements come back at their spots and that the rotate animations switch on and off. The
 * second test clones the section until both candy prefabs have appeared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
    static Track track => Game.Get<Track>("section");

    [Fact]
    public void SectionSpawnsCandiesDropsBonusesAndShowsHiddenAgain()
    {
        Game.Start("game");
        foreach (string spot in new[] { "Coin1", "Coin2", "Coin3" })
            Assert.StartsWith("candy", Game.Obj(spot).transform.Cast<Transform>().Single().name);
        foreach (string name in new[] { "Coin1", "Bonus1", "Obstacle1" })
            Assert.Same(track, Game.Get<OnBonusGlobal>(name).parentTrack);

        // The first drop is the crystal and the second an ordinary bonus; each hides its spot,
        // which gives two hidden elements.
        Game.Do("send section DropBonus");
        Assert.NotNull(Task_Crystals.instance.goCrystalOnScene);
        Game.Do("send section DropBonus");
        Assert.Single(Controller.instance.list_BonusesOnScene);
        Assert.Equal(2, track.list_hiddenElements.Count);
        Assert.All(track.list_hiddenElements, g => Assert.False(g.activeSelf));

        Transform candy = Game.Obj("Coin1").transform.Cast<Transform>().Single();
        // A candy moved off its spot and then hidden comes back active at its spot's position.
        candy.localPosition = new Vector3(0, 3, 0);
        candy.GetComponent<OnBonusGlobal>().AddToHidden();
        Game.Do("send section ShowHiddenAgain");
        Assert.Empty(track.list_hiddenElements);
        Assert.True(candy.gameObject.activeSelf);
        Assert.Equal(Game.Position("Coin1"), candy.position);

        Animator spin = Game.Get<Animator>("Bonus1");
        Assert.False(spin.enabled);
        Game.Do("send section StartRoteteAnimations");
        Assert.True(spin.enabled);
        Game.Do("send section StopRotateAnimations");
        Assert.False(spin.enabled);
    }

    [Fact]
    public void EveryCandyOfTheListAppearsOverSections()
    {
        Game.Start("game");
        // The original plus four clones give five sections, and between them these show both
        // candy0 and candy1.
        for (int i = 0; i < 4; i++) Object.Instantiate(Game.Obj("section"));
        var names = Object.FindObjectsOfType<OnBonusCoin>().Select(c => c.name).Distinct();
        Assert.Equal(new[] { "candy0(Clone)", "candy1(Clone)" }, names.OrderBy(n => n));
    }
}
