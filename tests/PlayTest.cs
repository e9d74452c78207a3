/*
 * Base class for the play tests. Each instance points PERSISTENT_DATA_PATH at a new temporary
 * folder, builds a Scene and runs one frame, and Dispose deletes the folder. Tests drive the game
 * with text commands; NewRoom and Train chain the clicks that create a room and start training.
 * Parallel runs are turned off because the environment variable and GameManager.instance are
 * shared by the whole process.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays in a scene built as play builds it, over a data folder of its own.
/// </summary>
public abstract class PlayTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "play-test-" + Guid.NewGuid());
    protected Scene scene;

    protected PlayTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Restart();
    }

    protected void Restart()
    {
        scene = new Scene();
        scene.Frames(1);
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath)) {
            Directory.Delete(dataPath, true);
        }
    }

    protected MenuManager Menu => GameManager.instance.menuManager;

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) {
            scene.Command(command);
        }
    }

    protected void NewRoom(string name) => Run("click New", "type trainingRoomNameInputField " + name, "click Save");

    protected TrainBasicGameMode Train(int frames)
    {
        NewRoom("Room");
        Run("click Room", "click Train", "frames " + frames);
        return (TrainBasicGameMode)GameManager.instance.gameMode;
    }
}
