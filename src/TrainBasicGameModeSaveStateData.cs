/*
 * Training progress: the current generation number and the score summary of each closed
 * generation.
 */
using System.Collections.Generic;

[System.Serializable]
public class TrainBasicGameModeSaveStateData
{
    public int generation;
    public List<GenerationScoreResultData> generationScores = new List<GenerationScoreResultData>();
}
