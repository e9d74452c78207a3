using UnityEngine;

/// <summary>
/// Makes and mutates the bots' nets.
/// </summary>
public class BrainMaker
{
    protected BotController parentBotController1;
    protected int speciesCount;

    /// <summary>
    /// The next net that Populate mutates joins this parent's species.
    /// </summary>
    public void SetParentBotController1(BotController parentBotController)
    {
        parentBotController1 = parentBotController;
    }

    /// <summary>
    /// An empty net gets random weights and a new species; a net with weights has one weight changed
    /// a little. The generation stays as it is.
    /// </summary>
    public NNet Populate(NNet nNet)
    {
        if (nNet.weights.Length == 0) {
            nNet.weights = new float[NNet.inputCount * NNet.outputCount];
            for (var i = 0; i < nNet.weights.Length; i++) {
                nNet.weights[i] = Random.Range(-1f, 1f);
            }
            nNet.speciesId = "species_" + speciesCount++;
        }
        else {
            nNet.weights[Random.Range(0, nNet.weights.Length)] += Random.Range(-0.5f, 0.5f);
            nNet.speciesId = parentBotController1.nNet.speciesId;
        }
        return nNet;
    }

    public NNet ParseNNetData(NNet.NNetData data)
    {
        var nNet = ScriptableObject.CreateInstance<NNet>();
        nNet.generation = data.generation;
        nNet.weights = data.weights;
        return nNet;
    }
}
