/*
 * Tests of the panels reached from the training screen. Each test trains a new room for some
 * frames, opens a panel with clicks and compares what it shows with the game mode's state. They
 * cover the species list, the stats graph with its lines, hover texts and line widths, breeding,
 * the results leaderboard and leaving training. The helpers read the stats board's active line
 * renderers, the labels of a scroll view, a line's points in 2D and the ids listed after ': ' in a
 * text. Another helper finds a bot by id among both live and long-stored bots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainScreenTests : PlayTest
{
    /// <summary>
    /// Only active children that carry a LineRenderer, in child order: index 0 is the black axis,
    /// and indexes 1 to 4 are the max, min, median and mean lines.
    /// </summary>
    List<LineRenderer> Lines() => Menu.speciesStatsPanel.statDisplayBoard.transform.Cast<Transform>()
        .Select(t => t.GetComponent<LineRenderer>()).Where(l => l != null && l.gameObject.activeSelf).ToList();

    static List<string> Labels(Transform content) => content.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text).ToList();

    static List<Vector2> Points(LineRenderer line) => Enumerable.Range(0, line.positionCount).Select(i => (Vector2)line.GetPosition(i)).ToList();

    /// <summary>
    /// Turns a text of the form "label: a, b" into a and b; it relies on exactly those separators.
    /// </summary>
    static string[] Ids(Text text) => text.text.Split(": ")[1].Split(", ");

    /// <summary>
    /// Single fails unless exactly one bot across both collections has the id.
    /// </summary>
    static BotController Bot(string id) => GameManager.instance.botManager.bots.Values
        .Concat(GameManager.instance.botManager.longStoredBots.Values).Single(b => b.id == id);

    [Fact]
    public void SpeciesListAndThePanelsThatOnlyOpen()
    {
        var mode = Train(100);
        Run("click Species list");
        Assert.Equal(mode.speciesManager.species.Values.Select(s => s.id + " " + s.highScore),
            Labels(Menu.speciesListPanel.speciesListSelectScrollView.contentPanel));

        Run("click Save state");
        Assert.False(Menu.speciesListPanel.gameObject.activeSelf);
        Assert.True(Menu.trainingRoomStateManagmentPanel.gameObject.activeSelf);
        Run("click Settings");
        Assert.False(Menu.trainingRoomStateManagmentPanel.gameObject.activeSelf);
        Assert.True(Menu.trainingRoomSettingsPanel.gameObject.activeSelf);
    }

    [Fact]
    public void StatsLinesFollowTheGenerationScores()
    {
        var mode = Train(300);
        Run("click Species stats");
        var generations = mode.trainBasicGameModeSaveStateData.generationScores;
        // The graph starts at x 100, spans 300 across all generations and rises 200 for the
        // highest max. With 5 generations xInc is 60, so generation 2 sits at x 220; a top max of
        // 40 gives a yInc of 5.
        var xInc = 300f / mode.trainBasicGameModeSaveStateData.generation;
        var yInc = 200f / generations.Max(g => g.max);

        var lines = Lines();
        Assert.Equal(5, lines.Count);
        // The axis runs from the start of the graph to its right edge at x 400.
        Assert.Equal(new[] { new Vector2(100, 0), new Vector2(400, 0) }, Points(lines[0]));
        Assert.Equal(Color.black, lines[0].startColor);
        var stats = new (Color, System.Func<GenerationScoreResultData, float>)[] {
            (Color.red, g => g.max), (Color.blue, g => g.min), (Color.green, g => g.median), (Color.yellow, g => g.mean) };
        for (var i = 0; i < stats.Length; i++) {
            Assert.Equal(stats[i].Item1, lines[i + 1].startColor);
            var points = Points(lines[i + 1]);
            for (var gen = 0; gen < generations.Count; gen++) {
                Assert.Equal(100 + gen * xInc, points[gen].x, 0.01f);
                Assert.Equal(yInc * stats[i].Item2(generations[gen]), points[gen].y, 0.01f);
            }
        }
        Run("click Close");
        Assert.False(Menu.speciesStatsPanel.gameObject.activeSelf);
    }

    [Fact]
    public void SelectingASpeciesDrawsItsHighScores()
    {
        var mode = Train(300);
        Run("click Species stats");
        var species = mode.speciesManager.species.Values.First();
        var xInc = 300f / mode.trainBasicGameModeSaveStateData.generation;
        var yInc = 200f / mode.trainBasicGameModeSaveStateData.generationScores.Max(g => g.max);
        Run("click " + species.id);

        // Points sit at the species' absolute generation, which is key plus startAge: a startAge
        // of 2 and a key of 1 put a point at x 100 + 3 * xInc.
        var expected = species.historicalHighScores.Select(p => new Vector2(100 + xInc * (p.Key + species.startAge), yInc * p.Value));
        Assert.Equal(6, Lines().Count);
        Assert.Equal(expected, Points(Lines()[5]));
    }

    [Fact]
    public void HoverShowsTheGenerationUnderThePointer()
    {
        var mode = Train(300);
        Run("click Species stats", "mouse speciesStatsPanel 10 10", "frames 1");
        // At x 10 the pointer is left of where the graph starts, so no generation text exists yet.
        Assert.Null(Menu.speciesStatsPanel.genText);

        var generation = mode.trainBasicGameModeSaveStateData.generationScores[2];
        // The column of generation 2; the pointer sits one unit to its right, and the cursor
        // line's second point reaches the top of the graph at y 200.
        var x = 100 + 2 * 300f / mode.trainBasicGameModeSaveStateData.generation;
        Run("mouse speciesStatsPanel " + (x + 1) + " 50", "frames 1");
        Assert.Equal("Gen: 2", Menu.speciesStatsPanel.genText.text);
        Assert.Equal("Max: " + generation.max, Menu.speciesStatsPanel.maxText.text);
        Assert.Equal("Min: " + generation.min, Menu.speciesStatsPanel.minText.text);
        Assert.Equal(new Vector2(x + 1, 200), Points(Menu.speciesStatsPanel.timeLineCurser)[1]);

        var species = mode.speciesManager.species.Values.First();
        Run("click Species stats", "click " + species.id, "frames 1");
        Assert.Equal(species.historicalHighScores.Count, Lines()[5].positionCount);
        Assert.Equal(2, Lines()[6].positionCount);
        Assert.NotEqual(new Vector2(x + 1, 0), Points(Lines()[5])[0]);
    }

    [Fact]
    public void TheMouseWheelChangesEveryLinesWidth()
    {
        Train(100);
        Run("click Species stats");
        var width = Lines()[0].startWidth;
        // Scrolling changes the widths, yet every line's end width stays equal to the camera
        // manager's base UI width.
        Run("scroll 2");
        Assert.NotEqual(width, Lines()[0].startWidth);
        Assert.All(Lines(), l => Assert.Equal(GameManager.instance.cameraManager.UILineBaseWidth(), l.endWidth));
    }

    [Fact]
    public void BreedingMakesAChildOfEachOfTwoSpecies()
    {
        Train(100);
        Run("click Breeding");
        // Parents and children are looked up by the ids listed in the texts of the breeding panel.
        var parents = Ids(Menu.botBreedingPanel.parentsText).Select(Bot).ToList();
        var children = Ids(Menu.botBreedingPanel.childrenText).Select(Bot).ToList();

        Assert.NotEqual(parents[0].nNet.speciesId, parents[1].nNet.speciesId);
        for (var i = 0; i < 2; i++) {
            Assert.Equal(parents[i].nNet.generation + 1, children[i].nNet.generation);
            Assert.Equal(parents[i].nNet.speciesId, children[i].nNet.speciesId);
            Assert.True(children[i].entity.isAlive());
        }
    }

    [Fact]
    public void ResultsListTheLeadersAndShowADetail()
    {
        var mode = Train(100);
        Run("click Results");
        var leaders = mode.globalLeaderBoard.GetBotControllers();
        var results = Menu.trainingRoomResultsPanel;
        // Result rows read "id score", in the leaderboard's order.
        Assert.Equal(leaders.Select(b => b.id + " " + b.GetScore()), Labels(results.botListScrollView.contentPanel));

        Run("click " + leaders[0].id);
        Assert.Equal("Id: " + leaders[0].id + " Generation: " + leaders[0].nNet.generation + " Score: " + leaders[0].GetScore(),
            Menu.botDetailPanel.detailText.text);
        Assert.True(Menu.botDetailPanel.gameObject.activeSelf);
        Assert.False(results.gameObject.activeSelf);

        Run("click Results", "click Close");
        Assert.False(results.gameObject.activeSelf);
    }

    [Fact]
    public void ExitEmptiesTheGameAndASecondTrainingIsShown()
    {
        Train(100);
        var tile = GameManager.instance.tileObjects.Values.First();
        Run("click Exit", "frames 1");
        Assert.True(Menu.trainingRoomListPanel.gameObject.activeInHierarchy);
        Assert.False(Menu.trainBasicMainMenuBarLeftPanel.gameObject.activeSelf);
        Assert.Empty(GameManager.instance.botManager.bots);
        Assert.Empty(GameManager.instance.tileObjects);
        // Uses the overloaded ==, which counts a destroyed object as null.
        Assert.True(tile == null);

        // Training the same room again must show only the new run's species and breed only from
        // them.
        Run("click Room", "click Train", "frames 1", "click Species list");
        var mode = (TrainBasicGameMode)GameManager.instance.gameMode;
        Assert.Equal(mode.speciesManager.species.Keys, Labels(Menu.speciesListPanel.speciesListSelectScrollView.contentPanel).Select(l => l.Split(' ')[0]));
        Run("click Breeding");
        Assert.All(Ids(Menu.botBreedingPanel.parentsText), id => Assert.Contains(mode.speciesManager.species.Keys, k => k == Bot(id).nNet.speciesId));
    }
}
