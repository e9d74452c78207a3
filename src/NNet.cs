using UnityEngine;

/// <summary>
/// A bot's brain: one layer of weights from what the bot senses to the four directions it can move.
/// </summary>
public class NNet : ScriptableObject
{
    public const int inputCount = 8;
    public const int outputCount = 4;
    public int generation;
    public string speciesId;
    public float[] weights = new float[0];

    /// <summary>
    /// Returns the output with the highest activation.
    /// </summary>
    public int Forward(float[] inputs)
    {
        var best = 0;
        var bestValue = float.MinValue;
        for (var o = 0; o < outputCount; o++) {
            var value = 0f;
            for (var i = 0; i < inputCount; i++) {
                value += weights[o * inputCount + i] * inputs[i];
            }
            if (value > bestValue) {
                best = o;
                bestValue = value;
            }
        }
        return best;
    }

    public NNetData GetSerializer()
    {
        var data = new NNetData();
        data.generation = generation;
        data.weights = (float[])weights.Clone();
        return data;
    }

    [System.Serializable]
    public class NNetData
    {
        public int generation;
        public float[] weights;
    }
}
