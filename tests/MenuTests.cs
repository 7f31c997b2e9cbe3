/*
 * Checks the menus: main-menu panels, scene buttons and the sound switch, text translation, the
 * selection screen's mode-dependent start and navigation, the vehicle shop and its locks, the
 * level picker and the loading screen. State passes between them through PlayerPrefs keys and
 * static fields such as SelectionManager.SELECTED_TRAIN and PlayerPositionManager.currentLevel.
 * Scene loads are recorded in Application.loadedLevelName and Engine.Scenes. Tests set prefs first
 * and then run a frame, so each component's start-up reads them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MainMenuPanelsOpenOneAtATimeWithTheButtonSound()
    {
        // Both mode keys start at 1, so the test can see the main menu's first frame reset them to
        // 0 and hide the loading screen.
        PlayerPrefs.SetInt("GameMode", 1);
        PlayerPrefs.SetInt("FreeMode", 1);
        var menu = Add<SocailManager>("Menu");
        // The button audio source of the SoundController on menu.Sounds is the sound each panel
        // button should play.
        var sound = TrainLevel.Add<SoundController>(menu.Sounds).BtnAudioSource;
        Engine.Frame();
        Assert.False(menu.Loading.activeSelf);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("GameMode"), PlayerPrefs.GetInt("FreeMode")));
        var panels = new[] { menu.LangPanel, menu.SocialPanel, menu.Settings };
        var opens = new Action[] { menu.LanguageBtnClicked, menu.SocialBtnClick, menu.SettingsBtn };
        var closes = new Action[] { menu.CloseClicked, menu.ExitClicked, menu.ExitSettings };
        for (int i = 0; i < 3; i++)
        {
            // Each round starts with the sound stopped, the blackout hidden and every other panel
            // open. The button must play the sound, show the blackout and close the others.
            sound.Stop();
            menu.BlackOut.SetActive(false);
            for (int j = 0; j < 3; j++) panels[j].SetActive(j != i);
            opens[i]();
            Assert.True(sound.isPlaying && menu.BlackOut.activeSelf);
            Assert.Equal(panels.Select((p, j) => j == i), panels.Select(p => p.activeSelf));
            closes[i]();
            Assert.False(panels[i].activeSelf);
        }
    }

    [Fact]
    public void MainMenuButtonsSetTheModesAndLoadTheirScene()
    {
        var menu = Add<SocailManager>("Menu");
        TrainLevel.Add<SoundController>(menu.Sounds);
        Engine.Frame();
        PlayerPrefs.SetInt("Menu", 1);
        PlayerPrefs.SetInt("FreeMode", 1);
        // gotoLevel logs the start-button ad, shows Loading and loads the scene, leaving Menu 0,
        // GameMode 1 and FreeMode 0.
        Assert.Contains("Ad: start button", Log(() => menu.gotoLevel("LevelSelection")));
        Assert.True(menu.Loading.activeSelf);
        Assert.Equal(("LevelSelection", 0, 1, 0), (Application.loadedLevelName, PlayerPrefs.GetInt("Menu"), PlayerPrefs.GetInt("GameMode"), PlayerPrefs.GetInt("FreeMode")));
        menu.Loading.SetActive(false);
        // selectionMenu sets Menu to 1. startFreePlay then sets the modes the other way and sets
        // the current level to 10.
        menu.selectionMenu("VehicleSelection");
        Assert.True(menu.Loading.activeSelf);
        Assert.Equal(("VehicleSelection", 1), (Application.loadedLevelName, PlayerPrefs.GetInt("Menu")));
        menu.startFreePlay("FreePlay");
        Assert.Equal(("FreePlay", 0, 1, 10), (Application.loadedLevelName, PlayerPrefs.GetInt("GameMode"), PlayerPrefs.GetInt("FreeMode"), PlayerPositionManager.currentLevel));
        // The four calls are expected to log in this order, one line each.
        var log = Log(() => { menu.quitGame(); menu.openThisLink("https://example.org/game"); menu.RateUs(); menu.MoreApps(); });
        Assert.Equal(new[] { "Application.Quit", "OpenURL: https://example.org/game", "Ad: rate us", "Ad: more apps" }, log.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
    }

    [Fact]
    public void SoundSwitchSetsTheVolumeOnlyForZeroAndOneAndLevelsApplyIt()
    {
        var menu = Add<SocailManager>("Menu");
        Engine.Frame();
        menu.SoundON_OFF(0);
        Assert.Equal(0, AudioListener.volume);
        // Only 0 and 1 change the volume. 2 is stored in SOUND, but the volume stays at 0 from the
        // previous call.
        menu.SoundON_OFF(2);
        Assert.Equal((2, 0f), (SocailManager.SOUND, AudioListener.volume));
        menu.SoundON_OFF(1);
        Assert.Equal(1, AudioListener.volume);
        SocailManager.SOUND = 0;
        // The environment object reads SOUND on its first frame and applies it.
        Add<EnviormentSetting>("Environment");
        Engine.Frame();
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void LanguageChoiceTranslatesEveryTextAndComesBackWhenEnabled()
    {
        // A French file with one key is written into the Languages folder under the app's base
        // directory before anything reads it.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Languages", "FR.txt"), "PLAY=Jouer\n");
        var label = Add<Text>("PlayLabel");
        label.gameObject.AddComponent<TextTranslator>().KEY = "PLAY";
        var later = Add<Text>("LaterLabel");
        later.gameObject.AddComponent<TextTranslator>().KEY = "PLAY";
        // The second label starts disabled, to show that a translator picks up the chosen language
        // when it is enabled later.
        later.gameObject.SetActive(false);
        var controller = Add<TranslationController>("Translation");
        Engine.Activate();
        Assert.Equal("Play", label.text);
        controller.TranslationClick("FR");
        Assert.Equal(("Jouer", "FR"), (label.text, PlayerPrefs.GetString("LanguageText")));
        later.gameObject.SetActive(true);
        Assert.Equal("Jouer", later.text);
        // Re-enabling the controller keeps the saved French choice.
        controller.gameObject.SetActive(false);
        controller.gameObject.SetActive(true);
        Assert.Equal("Jouer", label.text);
    }

    SelectionManager Selection(string mode)
    {
        // Builds a selection screen in a fresh scene with one mode key set. Each object starts
        // opposite to what that mode should show, so the assertions prove start-up switched it.
        Engine.Reset();
        PlayerPrefs.SetInt(mode, 1);
        var selection = Add<SelectionManager>("Selection");
        bool game = mode == "GameMode";
        foreach (var o in new[] { selection.LevelSelection, selection.Cam2 }) o.SetActive(!game);
        foreach (var o in new[] { selection.VehicleSelectionCanvas, selection.vehicle, selection.vehicleCam }) o.SetActive(game);
        Engine.Frame();
        return selection;
    }

    static bool VehiclesShown(SelectionManager s) => s.VehicleSelectionCanvas.activeSelf && s.vehicle.activeSelf && s.vehicleCam.activeSelf;

    [Fact]
    public void SelectionOpensOnTheLevelPickerOnlyInGameMode()
    {
        var selection = Selection("GameMode");
        Assert.True(selection.LevelSelection.activeSelf && selection.Cam2.activeSelf);
        Assert.False(selection.VehicleSelectionCanvas.activeSelf || selection.vehicle.activeSelf || selection.vehicleCam.activeSelf);
        // FreeMode and Menu both open straight on vehicle selection.
        foreach (var mode in new[] { "FreeMode", "Menu" })
        {
            selection = Selection(mode);
            Assert.True(VehiclesShown(selection));
            Assert.False(selection.LevelSelection.activeSelf || selection.Cam2.activeSelf);
        }
    }

    [Fact]
    public void SelectionGoAndBackFollowTheModes()
    {
        var selection = Selection("FreeMode");
        selection.GoBtnClick();
        // In free mode, Go loads the loading scene.
        Assert.Equal("loading", Application.loadedLevelName);
        selection = Selection("Menu");
        selection.GoBtnClick();
        // In menu mode, Go instead switches to the level picker after about half a second (off at
        // 0.45 s, on at 0.55 s) and hides the vehicle screen.
        Engine.Run(0.45f);
        Assert.False(selection.LevelSelection.activeSelf);
        Engine.Run(0.1f);
        Assert.True(selection.LevelSelection.activeSelf);
        Assert.False(selection.VehicleSelectionCanvas.activeSelf || selection.vehicle.activeSelf || selection.vehicleCam.activeSelf);
        selection.BackToVehicleSelection();
        // Back returns to vehicles within 0.55 s and clears the blackout. With Menu at 0 it loads
        // the main menu instead.
        Engine.Run(0.55f);
        Assert.True(VehiclesShown(selection) && !selection.LevelSelection.activeSelf && !selection.BlackOut.activeSelf);
        PlayerPrefs.SetInt("Menu", 0);
        selection.BackToVehicleSelection();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    static GameObject Button(int id, int price, bool locked)
    {
        // The button's unlock is saved under prefix plus id, such as Train1.
        var button = Add<LockController>("Train" + id);
        button.prefix = "Train";
        button.id = id;
        button.price = price;
        button.islocked = locked;
        return button.gameObject;
    }

    static LockController Lock(VecicleSelectionController shop, int i) => shop.buttons[i].GetComponent<LockController>();

    [Fact]
    public void ShopSelectsUnlockedVehiclesAndSellsLockedOnes()
    {
        // 500 coins sit between the prices of button 1 (500, exactly affordable) and button 3
        // (501, not).
        PlayerPrefs.SetInt("TotalCoins", 500);
        PlayerPrefs.SetInt("FreeMode", 1);
        Add<SelectionManager>("Selection");
        var shop = Add<VecicleSelectionController>("Shop");
        shop.buttons = new[] { Button(0, 0, false), Button(1, 500, true), Button(2, 0, false), Button(3, 501, true) };
        shop.SelectedVehicleNum = 2;
        Engine.Frame();
        Assert.Equal(("500", "Select"), (shop.CoinsText.text, shop.SelectionBtn.text));
        // An unlocked vehicle is chosen at once: its index is saved, copied to SELECTED_TRAIN, and
        // the loading scene opens.
        shop.SelectedBtnClick();
        Assert.Equal((2, 2, "loading"), (PlayerPrefs.GetInt("SelectedVehicle"), SelectionManager.SELECTED_TRAIN, Application.loadedLevelName));
        shop.SelectedVehicleNum = 1;
        Engine.Frame();
        // A locked vehicle's button shows its price instead of Select.
        Assert.Equal("500", shop.SelectionBtn.text);
        shop.SelectedBtnClick();
        Assert.True(shop.CanPurchaseDialog.activeSelf);
        shop.NoBtnClick();
        Assert.False(shop.CanPurchaseDialog.activeSelf);
        shop.SelectedBtnClick();
        // Yes pays 500 from 500 coins, saves Train1 as 1 and unlocks the button. The next frame
        // refreshes the coin text and the label.
        shop.YesBtnClick();
        Engine.Frame();
        Assert.Equal((0, 1, false, false), (PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("Train1"), Lock(shop, 1).islocked, shop.CanPurchaseDialog.activeSelf));
        Assert.Equal(("0", "Select"), (shop.CoinsText.text, shop.SelectionBtn.text));
        shop.SelectedVehicleNum = 3;
        Engine.Frame();
        // With 0 coins, the 501 vehicle opens only the cannot-purchase dialog.
        shop.SelectedBtnClick();
        Assert.True(shop.CannotPurchaseDialog.activeSelf && !shop.CanPurchaseDialog.activeSelf);
        shop.OkBtnClick();
        Assert.False(shop.CannotPurchaseDialog.activeSelf);
    }

    [Fact]
    public void SavedKeysAndUnlockAllOpenLocksAndPaintFillsEverySlot()
    {
        PlayerPrefs.SetInt("Train1", 1);
        var shop = Add<VecicleSelectionController>("Shop");
        shop.buttons = new[] { Button(0, 100, true), Button(1, 100, true) };
        var body = new GameObject("Body").AddComponent<MeshRenderer>();
        body.materials = new[] { new Material(), new Material(), new Material() };
        shop.VehicleParts = new[] { body.gameObject, new GameObject("Roof").AddComponent<MeshRenderer>().gameObject };
        Engine.Frame();
        // Only the button whose key is saved starts unlocked, and UnlockAll set after start is
        // still picked up on the next frame.
        Assert.Equal((true, false), (Lock(shop, 0).islocked, Lock(shop, 1).islocked));
        PlayerPrefs.SetInt("UnlockAll", 1);
        Engine.Frame();
        Assert.False(Lock(shop, 0).islocked);
        var paint = new Material();
        // The body has three material slots and the roof one. Painting puts the same material in
        // every slot.
        shop.ChangingColor(paint);
        Assert.All(shop.VehicleParts.SelectMany(p => p.GetComponent<Renderer>().materials), m => Assert.Same(paint, m));
    }

    static LevelLockManager LevelSelect()
    {
        var levels = Add<LevelLockManager>("Levels");
        // Ten level toggles are made, with only the first interactable.
        levels.buttons = Enumerable.Range(0, 10).Select(i => Add<Toggle>("Level" + i).gameObject).ToArray();
        foreach (var b in levels.buttons.Skip(1)) b.GetComponent<Toggle>().interactable = false;
        return levels;
    }

    [Fact]
    public void LevelSelectOpensSavedLevelsAndTogglesTheLastBeforeTheFirstLocked()
    {
        // These three saved keys open toggles 1, 2 and 4.
        PlayerPrefs.SetInt("levelTwo", 1);
        PlayerPrefs.SetInt("levelThere", 1);
        PlayerPrefs.SetInt("levelFive", 1);
        var levels = LevelSelect();
        // Toggle 3 is opened by hand to show that start-up resets it from the saved keys.
        levels.buttons[3].GetComponent<Toggle>().interactable = true;
        Engine.Frame();
        var toggles = levels.buttons.Select(b => b.GetComponent<Toggle>()).ToArray();
        Assert.Equal(new[] { 0, 1, 2, 4 }, Enumerable.Range(0, 10).Where(i => toggles[i].interactable));
        // Only toggle 2 is on: the last open toggle before the first locked one (3), even though 4
        // is open.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => toggles[i].isOn));

        Engine.Reset();
        // With current level 10, toggle 0 is forced open again and no toggle is switched on.
        PlayerPositionManager.currentLevel = 10;
        levels = LevelSelect();
        levels.buttons[0].GetComponent<Toggle>().interactable = false;
        Engine.Frame();
        Assert.True(levels.buttons[0].GetComponent<Toggle>().interactable);
        Assert.DoesNotContain(levels.buttons, b => b.GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void LevelSelectButtonsPickTheLevelAndLoad()
    {
        var levels = LevelSelect();
        Engine.Frame();
        levels.startLevel(3);
        Assert.Equal((3, 3), (PlayerPositionManager.currentLevel, PlayerPrefs.GetInt("SelectedLevel")));
        levels.SelectionPanel.SetActive(true);
        levels.LevelSelection.SetActive(false);
        // Without free mode, Go swaps the selection panel for the level list and loads nothing.
        levels.GoBtnClick();
        Assert.True(levels.LevelSelection.activeSelf && !levels.SelectionPanel.activeSelf);
        Assert.Empty(Engine.Scenes);
        PlayerPrefs.SetInt("FreeMode", 1);
        // With FreeMode set, Go, the level Go button and startGameNow each load the loading scene,
        // and backToMain loads the main menu.
        levels.GoBtnClick();
        levels.LevelGoBtnClick();
        levels.startGameNow();
        levels.backToMain();
        Assert.Equal(new[] { "loading", "loading", "loading", "MainMenu" }, Engine.Scenes);
    }

    [Fact]
    public void LoadingShowsOneTipAndActivatesTheLevelPastEightyPercent()
    {
        var loading = Add<LoadingManager>("Loading");
        loading.LevelName = "Level3";
        // Frames run until a scene load is recorded or ten frames pass.
        for (int i = 0; i < 10 && Engine.Scenes.Count == 0; i++) Engine.Frame();
        // Exactly one of the five tips shows, and the level loads only once the slider has passed
        // 0.8.
        Assert.Single(new[] { loading.Fact1, loading.Fact2, loading.Fact3, loading.Fact4, loading.Fact5 }, f => f.activeSelf);
        Assert.True(loading.loadingSlider.value > 0.8f);
        Assert.Equal("Level3", Application.loadedLevelName);
    }
}
