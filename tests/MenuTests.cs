/*
 * Covers the menu screen and the end of a game that leads back to it. Finishing with Yes records a
 * score; finishing with No keeps none, and neither leaves a save. The tests also cover the high
 * score tables and top-four panel, the sound and music mutes kept in PlayerPrefs, and navigation
 * by buttons and Escape. Tests that call Launch again restart on the same prefs file, which shows
 * what survives a restart.
 */
using DarkTonic.MasterAudio;
using Xunit;

/// <summary>The menu's jobs, and the end of a game that leads back to it.</summary>
public class MenuTests : Play
{
    [Fact]
    public void FinishYesSavesTheScoreToTheModeTableAndNoDropsTheSave()
    {
        Run("click MenuScript.btnEasy_Click");
        Match(FindPair());
        // One easy match is worth 20; the 300-second wait ends the game, and Yes with the name Ann
        // records the score and drops the save.
        Run("wait 300", "type lbName Ann", "click MainGame.btnFinishYes_Click");
        Assert.False(SaveData.HasSave());
        Run("click MenuScript.btnHighScore_Click");
        Assert.Equal("Ann\n", Label("Names"));
        Assert.Equal("20\n", Label("Scores"));
        // The hard table stays empty because the game was in easy mode.
        Assert.Empty(HighScore.lstHighScoreHard);

        // Start begins a hard game; choosing No at time-out also removes the save, so Continue
        // finds nothing and logs that.
        Run("click MenuScript.btnStart_Click", "wait 300", "click MainGame.btnFinishNo_Click");
        Assert.False(SaveData.HasSave());
        Run("click MenuScript.btnContinue_Click");
        Assert.True(Logged("Dont have saved data"));
    }

    [Fact]
    public void HighScoreTablesAndTopFourPanelShowTheBestFirst()
    {
        // Mode 3 receives five hard scores out of order and mode 1 one easy score; Launch then
        // builds the menu from the stored tables.
        foreach (int score in new[] { 40, 100, 60, 20, 80 })
            SaveData.SaveHighScore(new ScoreData { Name = "H" + score, Score = score }, 3);
        SaveData.SaveHighScore(new ScoreData { Name = "E", Score = 5 }, 1);
        Launch();
        // The top-four panel lists the hard table best first (H100, H80, H60, H40), leaving out
        // H20 and the easy score.
        Assert.Equal("H100", Label("Top1Name"));
        Assert.Equal("80", Label("Top2Score"));
        Assert.Equal("H40", Label("Top4Name"));

        // The panel button toggles: the first press fades the panel in over a dark background, the
        // second hides the background.
        Run("click HighScoreMenu.BtnHighScore_Clicked", "wait 0.5");
        Assert.True(Find("BlackBackground").activeSelf);
        Assert.Equal(1f, Find("PanelHighScore").GetComponent<UIWidget>().alpha);
        Run("click HighScoreMenu.BtnHighScore_Clicked", "wait 0.5");
        Assert.False(Find("BlackBackground").activeSelf);

        Run("click MenuScript.btnHighScore_Click");
        Assert.Equal("E\n", Label("Names"));
        Run("click MenuScript.btnHighScoreHard_Click");
        // Each name is followed by a newline, highest score first.
        Assert.Equal("H100\nH80\nH60\nH40\nH20\n", Label("Names"));
        // Showing the hard table leaves the easy table's button at 0.8 scale.
        Assert.Equal(0.8f, Find("[MenuScript.btnHighScoreEasy_Click]").transform.localScale.x);
    }

    [Fact]
    public void SoundAndMusicMutesAreKeptAcrossRuns()
    {
        // The mutes drop the master volume to 0; they are stored, so the relaunched menu shows
        // both mute icons and both volumes stay at 0.
        Run("click HighScoreMenu.BtnSettings_Clicked", "click SoundManager.BtnSound_Clicked", "click SoundManager.BtnMusic_Clicked");
        Assert.Equal(0f, MasterAudio.MasterVolumeLevel);
        Launch();
        Assert.True(Find("SoundMute").activeSelf);
        Assert.True(Find("MusicMute").activeSelf);
        Assert.Equal(0f, MasterAudio.MasterVolumeLevel);
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        Run("click MenuScript.btnStart_Click", "piece 0 0");
        // A tap in the game still plays the select sound, but at volume 0.
        Assert.True(Logged("MasterAudio: play select at volume 0"));
    }

    [Fact]
    public void MenuButtonsAndEscapeMoveBetweenScreens()
    {
        Run("click MenuScript.btnHighScore_Click");
        Assert.True(Find("GroupHighScore").activeSelf);
        Assert.False(Find("GroupMenu").activeSelf);
        Run("key Escape");
        Assert.True(Find("GroupMenu").activeSelf);
        Assert.False(Find("GroupHighScore").activeSelf);

        Run("click MenuScript.Rate4Us_Click", "click MenuScript.MoreGame_Click");
        // Only the start of each URL is checked; the id that follows is not.
        Assert.True(Logged("OpenURL market://details?id="));
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/developer?id="));

        Run("click HighScoreMenu.BtnSettings_Clicked", "wait 0.5");
        Assert.Equal(1f, Find("SettingsBackground").transform.localScale.x);
        Run("click HighScoreMenu.BtnSettings_Clicked", "wait 0.5");
        // The settings button toggles its panel by scaling the background between 1 and 0.
        Assert.Equal(0f, Find("SettingsBackground").transform.localScale.x);

        Assert.False(UnityEngine.Engine.QuitRequested);
        // The flag was false just before, so this Escape press on the main menu is what requests
        // the quit.
        Run("key Escape");
        Assert.True(UnityEngine.Engine.QuitRequested);
    }
}
