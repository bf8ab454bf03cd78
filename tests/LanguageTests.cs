/*
 * Checks that number keys and language buttons switch on-screen labels, that the choice is stored
 * zero-based in the save data (Alpha2 stores 1), and that Alpha3 reaches a third language.
 */
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void KeysSwitchEveryLabelAndTheChoiceIsSaved()
    {
        Play.Start();
        Assert.Equal("Wave:", Play.Text("WaveTitle"));
        Host.Key("Alpha2");
        Assert.Equal("Волна:", Play.Text("WaveTitle"));
        Assert.Equal(1, SaveLoad.Instance.loadingData.levelData.languageSelect);
        Host.Click("OptionsButton");
        Host.Click("LanguageButton1");
        Assert.Equal("OPTIONS", Play.Text("OptionsTitle"));
        Host.Key("Alpha3");
        Assert.Equal("選項", Play.Text("OptionsTitle"));
    }
}
