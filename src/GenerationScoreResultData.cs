/// <summary>
/// The scores of one closed generation.
/// </summary>
[System.Serializable]
public class GenerationScoreResultData
{
    public int generation;
    public float max;
    public float min;
    public float median;
    public float mean;
}
