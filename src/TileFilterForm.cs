/*
 * Builds one toggle per tile prefab in a scroll view and converts between those toggles plus a
 * force-climb toggle and a TileFilterData. Reading tileFilterData copies the current toggle states
 * into the held object, and assigning it pushes the stored values back onto the toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic; 

public class TileFilterForm : MonoBehaviour
{
    public Toggle forceClimbToggle;
    public Toggle hasSeenBeforeToggle;
    public Toggle hasEnteredBeforeToggle;
    public List<Toggle> tileToggles = new List<Toggle>();
    public Transform tileMultiSelectScrollViewContent;
    public GameObject tileMultiSelectScrollViewTogglePrefab;
    /// <summary>
    /// The getter refills and returns this same instance on every read, so a value read earlier
    /// changes with later reads.
    /// </summary>
    protected TileFilterData _tileFilterData = new TileFilterData();

    /// <summary>
    ///  The form data as an object
    /// </summary>
    public TileFilterData tileFilterData
    {
        get
        {
            _tileFilterData.forceClimb = forceClimbToggle.isOn;

            // Tile types are rebuilt from the toggles on every read, keyed by each toggle's object
            // name.
            _tileFilterData.tileTypes.Clear();

            foreach (var toggle in tileToggles) {
                if (toggle.isOn) {
                    _tileFilterData.tileTypes.Add(toggle.name);
                }
            } 

            return _tileFilterData;
        }
        set
        {
            _tileFilterData = value;

            // A null value is stored, but the toggles keep their current states.
            if (_tileFilterData == null) {
                return;
            }

            forceClimbToggle.isOn = _tileFilterData.forceClimb;

            foreach (var toggle in tileToggles) {
                toggle.isOn = _tileFilterData.tileTypes.Contains(toggle.name);
            }
        }
    }

    /// <summary>
    /// Setyup teh toggles for the map objects
    /// </summary>
    void Start()
    {
        var tileList = GameManager.instance.prefabManager.tiles;

        foreach (var tile in tileList) {
            AddToggle(tile.name);
        }

        hasSeenBeforeToggle.isOn = false;
        hasEnteredBeforeToggle.isOn = false;
    }

    /// <summary>
    /// Add a map object toggle
    /// </summary>
    /// <param name="tileName"></param>
    private void AddToggle(string tileName)
    {
        var toggleObject = GameObject.Instantiate(tileMultiSelectScrollViewTogglePrefab);
        // Detaching first and then attaching with worldPositionStays false keeps the prefab's
        // local layout under the content panel.
        toggleObject.transform.SetParent(null);
        toggleObject.SetActive(true);
        toggleObject.transform.SetParent(tileMultiSelectScrollViewContent, false);

        var toggle = toggleObject.GetComponent<Toggle>(); 
        toggle.name = tileName;
        var labelText = toggle.GetComponentInChildren<Text>();
        labelText.text = tileName;
        // Data assigned before Start is reflected in the new toggle.
        toggle.isOn = _tileFilterData.tileTypes.Contains(toggle.name);

        tileToggles.Add(toggle);
    }

    void Update()
    {
         
    }

    private void ChangeEvent()
    {

    }
}
