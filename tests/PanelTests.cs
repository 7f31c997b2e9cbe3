/*
 * Checks in-level panels: the level-zero intro that swaps its objects after the driver animation,
 * the cart changer, the panel bar's toggling buttons and the help text's timeout. Each test sets
 * objects opposite to what start-up should produce, runs frames, and checks which objects are
 * active.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests : SceneTest
{
    [Fact]
    public void LevelZeroIntroShowsItsItemsThenSwapsThemWhenTheDriverFinishes()
    {
        var level = TrainLevel.Build();
        var intro = Add<PlayerPositionManager>("PlayerPosition");
        var driver = intro.Driver.AddComponent<Animator>();
        intro.OilFillingCamera.AddComponent<Animator>();
        var shown = new GameObject("IntroItem");
        var hidden = new GameObject("GameplayItem");
        // Items entry 0 is used for level zero. Its active objects show and its inactive ones hide
        // at start, and the two sets swap after the driver finishes.
        intro.items = new[] { new LevelObjects { activeObjects = new[] { shown }, inactiveObjects = new[] { hidden } } };
        // The holder moves to marker 0's position, and the other marker is hidden.
        intro.playerPositions = new[] { new GameObject("Marker0"), new GameObject("Marker1") };
        intro.playerPositions[0].transform.position = new Vector3(2, 0, 5);
        foreach (var o in new[] { shown, intro.hands, intro.blackOut, intro.Objective }) o.SetActive(false);
        Engine.Frame();
        level.gameplay.HideO();
        Assert.Equal((true, false, true, false), (shown.activeSelf, hidden.activeSelf, intro.hands.activeSelf, intro.playerPositions[1].activeSelf));
        Assert.Equal(new Vector3(2, 0, 5), intro.playerHolder.transform.position);
        // The blackout waits for the driver animator to reach Finished. It then shows at once, and
        // half a second later the objects swap and the blackout goes.
        Engine.Run(1);
        Assert.False(intro.blackOut.activeSelf);
        driver.Play("Finished");
        Engine.Frame();
        Assert.True(intro.blackOut.activeSelf && shown.activeSelf);
        Engine.Run(0.5f);
        Assert.Equal((false, true, false, false), (shown.activeSelf, hidden.activeSelf, intro.blackOut.activeSelf, intro.Objective.activeSelf));
        // The objective appears within the next two seconds and, once hidden, is not shown again.
        Engine.Run(2);
        Assert.True(intro.Objective.activeSelf);
        intro.Objective.SetActive(false);
        Engine.Frame();
        Assert.False(intro.Objective.activeSelf);
    }

    [Fact]
    public void CartChangerKeepsOnlyTheSelectedCartAndWrapsAfterTheLast()
    {
        // Cart 4 is the last of five, so the next cart wraps to 0. In all three rows only the
        // selected index stays active.
        SelectionManager.SELECTED_CART = 4;
        var changer = Add<CartChanger>("Carts");
        GameObject[] Row(string name) => Enumerable.Range(0, 5).Select(i => new GameObject(name + i)).ToArray();
        changer.carts = Row("Cart");
        changer.carts2 = Row("CartTwo");
        changer.cart3 = Row("CartThree");
        var rows = new[] { changer.carts, changer.carts2, changer.cart3 };
        foreach (var cart in rows.SelectMany(r => r)) cart.SetActive(false);
        Engine.Frame();
        Assert.All(rows, r => Assert.Equal(new[] { 4 }, Enumerable.Range(0, 5).Where(i => r[i].activeSelf)));
        changer.nextCart();
        Assert.Equal(0, SelectionManager.SELECTED_CART);
        Assert.All(rows, r => Assert.Equal(new[] { 0 }, Enumerable.Range(0, 5).Where(i => r[i].activeSelf)));
    }

    [Fact]
    public void PanelButtonOpensItsPanelClosesTheOthersAndASecondPressClosesIt()
    {
        var bar = Add<ChangeManager>("Panels");
        var panels = new[] { bar.tanks, bar.train, bar.weather, bar.environment, bar.settings };
        var buttons = new Action[] { bar.TanksShow, bar.TrainShow, bar.WeatherShow, bar.Envshow, bar.Settings };
        for (int i = 0; i < panels.Length; i++)
        {
            // Every other panel starts open. The button must close them all and open its own, and
            // a second press closes it.
            for (int j = 0; j < panels.Length; j++) panels[j].SetActive(j != i);
            buttons[i]();
            Assert.Equal(panels.Select((p, j) => j == i), panels.Select(p => p.activeSelf));
            buttons[i]();
            Assert.False(panels[i].activeSelf);
        }
    }

    [Fact]
    public void HelpTextClosesItselfFourSecondsAfterStart()
    {
        var help = Add<HelpTutorial>("Help");
        help.HelpBtn.SetActive(false);
        // At about four seconds (still open at 3.9, closed by 4.1), the help text and exit button
        // close and the help button appears.
        Engine.Run(3.9f);
        Assert.True(help.HelpText.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal((true, false, false), (help.HelpBtn.activeSelf, help.HelpText.activeSelf, help.ExitBtn.activeSelf));
    }
}
