/*
 * Tests of the room list: creating, importing and selecting rooms through scene commands, checked
 * against the listed buttons, the files under save_data and the active panels and game modes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : PlayTest
{
    /// <summary>
    /// Labels of the room buttons in list order, read from the child Text of each button.
    /// </summary>
    string[] ListedRooms() => Menu.trainingRoomListPanel.trainingRoomSingleButtons.Select(b => b.GetComponentInChildren<Text>().text).ToArray();

    [Fact]
    public void StartShowsTheRoomListAndAnUnknownCommandSaysSo()
    {
        // Console output is captured so the scene's replies to commands can be read, and it is
        // restored before any assertion runs.
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Run("click nothing-here", "show");
        Console.SetOut(stdout);

        var lines = output.ToString().Split('\n');
        Assert.Equal("no active button nothing-here", lines[0]);
        Assert.Contains(lines, l => l.Trim() == "label text \"New\"");
        Assert.Contains(lines, l => l.Trim() == "label text \"Import\"");
        Assert.True(Menu.trainingRoomListPanel.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ANewRoomIsSavedWithTheTemplateListedAndKeptOverARestart()
    {
        NewRoom("Lava Run!");

        Assert.Equal(new[] { "Lava Run!" }, ListedRooms());
        // The file name is the room name without the exclamation mark, while the stored name keeps
        // it.
        var room = TrainingRoomData.LoadFromLocal(Path.Combine(dataPath, "save_data", "Lava Run"), true);
        Assert.Equal("Lava Run!", room.name);
        // 81 tiles, with seven LavaTile tiles at y 4, pin down the template that the new room is
        // built from.
        Assert.Equal(81, room.tiles.Count);
        Assert.Equal(7, room.tiles.Count(t => t.type == "LavaTile" && t.y == 4));
        Assert.False(Menu.trainingRoomEditPanel.gameObject.activeSelf);

        // A new Scene over the same data folder, so the list can only come from the saved files.
        Restart();
        Assert.Equal(new[] { "Lava Run!" }, ListedRooms());

        // A second room whose file name would clash is saved as that name with 2 appended, and the
        // first file is left as it was.
        NewRoom("Lava Run");
        Assert.Equal(new[] { "Lava Run!", "Lava Run" }, ListedRooms());
        Assert.Equal("Lava Run!", TrainingRoomData.LoadFromLocal(Path.Combine(dataPath, "save_data", "Lava Run"), true).name);
        Assert.Equal("Lava Run", TrainingRoomData.LoadFromLocal(Path.Combine(dataPath, "save_data", "Lava Run2"), true).name);
    }

    [Fact]
    public void ImportTakesARoomFileAndReportsTheMistakes()
    {
        // The data folder may not exist before the first save, and the import files are placed in
        // it.
        Directory.CreateDirectory(dataPath);
        var good = Path.Combine(dataPath, "good.json");
        var bad = Path.Combine(dataPath, "bad.json");
        File.WriteAllText(good, "{\"name\":\"Hand Made\",\"tiles\":[{\"x\":1,\"y\":1,\"type\":\"Floor1\"}]}");
        File.WriteAllText(bad, "not a room");
        var info = Menu.trainingRoomListPanel.infoText;

        Run("type fileLocInputField " + good, "click Import");
        Assert.Equal("Successfully Imported: Hand Made", info.text);
        Assert.Equal(new[] { "Hand Made" }, ListedRooms());
        Assert.Single(TrainingRoomData.LoadFromLocal(Path.Combine(dataPath, "save_data", "Hand Made"), true).tiles);

        // Importing a name that is already listed is refused, and the existing room keeps its
        // single tile.
        File.WriteAllText(bad, "{\"name\":\"Hand Made\",\"tiles\":[]}");
        Run("type fileLocInputField " + bad, "click Import");
        Assert.Equal("Failed to import file. A room with that name exists", info.text);
        Assert.Single(TrainingRoomData.LoadFromLocal(Path.Combine(dataPath, "save_data", "Hand Made"), true).tiles);

        // A name containing ../ is listed as given, but its file is written inside save_data as
        // Out.
        File.WriteAllText(bad, "{\"name\":\"../../Out\",\"tiles\":[]}");
        Run("type fileLocInputField " + bad, "click Import");
        Assert.Equal(new[] { "Hand Made", "../../Out" }, ListedRooms());
        Assert.True(File.Exists(Path.Combine(dataPath, "save_data", "Out")));

        File.WriteAllText(bad, "not a room");
        // An empty path, a missing file and unparsable text each give their own message in red and
        // add no room.
        foreach (var (path, message) in new[] { ("", "Path is messed up"), (good + ".missing", "File doesn't exist"), (bad, "JSON parse failed") }) {
            Run("type fileLocInputField " + path, "click Import");
            Assert.Equal("Failed to import file. " + message, info.text);
            Assert.Equal(Color.red, info.color);
        }
        Assert.Equal(2, ListedRooms().Length);
    }

    [Fact]
    public void SelectingARoomLoadsItAndShowsTheRunPanel()
    {
        NewRoom("First");
        NewRoom("Second");
        // Selecting a room loads it into GameManager.trainingRoomData and opens the run panel
        // beside the list, which stays visible.
        Run("click Second");

        Assert.Equal("Second", GameManager.instance.trainingRoomData.name);
        Assert.Equal(81, GameManager.instance.trainingRoomData.tiles.Count);
        Assert.True(Menu.trainingRoomRunPanel.gameObject.activeInHierarchy);
        Assert.True(Menu.trainingRoomListPanel.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheRunPanelsFourButtons()
    {
        NewRoom("Room");
        Run("click Room", "click Edit");
        // Edit switches the game mode while the run panel stays open; Challenge replaces that
        // panel with the challenge panel.
        Assert.IsType<EditTrainingRoomBasicGameMode>(GameManager.instance.gameMode);
        Assert.True(Menu.trainingRoomRunPanel.gameObject.activeSelf);

        Run("click Challenge");
        Assert.IsType<ChallengeBasicGameMode>(GameManager.instance.gameMode);
        Assert.False(Menu.trainingRoomRunPanel.gameObject.activeSelf);
        Assert.True(Menu.challengeRunPanel.gameObject.activeSelf);

        Run("click Room", "click Back");
        Assert.False(Menu.trainingRoomRunPanel.gameObject.activeSelf);
        Assert.Equal(new[] { "Room" }, ListedRooms());

        // One frame after Train there is one species for each bot of the first population, a tile
        // object for each tile, and at least one bot of age 1.
        Run("click Room", "click Train", "frames 1");
        var mode = Assert.IsType<TrainBasicGameMode>(GameManager.instance.gameMode);
        Assert.Equal(TrainBasicGameMode.population, mode.speciesManager.species.Count);
        Assert.True(Menu.trainBasicMainMenuBarLeftPanel.gameObject.activeSelf);
        Assert.False(Menu.mainMenuPanel.activeSelf);
        Assert.Equal(81, GameManager.instance.tileObjects.Count);
        Assert.Contains(GameManager.instance.botManager.bots.Values, b => b.age == 1);
    }
}
