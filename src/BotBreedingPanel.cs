/*
 * Shows a breed action as two lines of comma-separated ids, parents first and then children; an
 * empty list leaves only the heading.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BotBreedingPanel : MonoBehaviour
{
    public Text parentsText;
    public Text childrenText;

    public void Show(BreedAction breedAction)
    {
        parentsText.text = "Parents: " + string.Join(", ", breedAction.parents.Select(b => b.id));
        childrenText.text = "Children: " + string.Join(", ", breedAction.children.Select(b => b.id));
    }
}
