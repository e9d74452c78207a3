using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Linq;

/// <summary>
/// The panel that holds the line graphs of the various stats for the species. shows up in main menu
/// Also draws a specific species stat trend line when a species is selected in the list
/// </summary>
public class SpeciesStatsPanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// switch between 2 ways of drawing the x values
    /// </summary>
    public class SpeciesStatsPanelTimelineRenderMode
    {
        public const string REAL_TIME = "REAL_TIME";
        public const string RELATIVE_TIME = "RELATIVE_TIME";
    }
    public TrainBasicGameMode gameMode;
    protected string timelineRenderMode = SpeciesStatsPanelTimelineRenderMode.REAL_TIME;

    /// <summary>
    /// Both bounds start at zero, so the zero line is always inside the graph's vertical range even
    /// when every score is positive or every score is negative.
    /// </summary>
    protected float minScore;
    protected float maxScore;
    /// <summary>
    /// Horizontal units per generation: 75% of the board width divided by maxGeneration. For
    /// example, a 400 wide board and 10 generations give 30 per generation.
    /// </summary>
    protected float xInc;
    /// <summary>
    /// Vertical units per score point: board height divided by (maxScore - minScore). For example,
    /// a height of 200 and scores from -20 to 80 give 2 per point, and score 0 sits at y 40.
    /// </summary>
    protected float yInc;
    /// <summary>
    /// Left margin in local units: the first quarter of the board's width is kept free for the stat
    /// text, and the generation axis starts here.
    /// </summary>
    protected int xOffset;
    protected int maxGeneration;
    public GameObject linePrefab;
    public GameObject statDisplayBoard;
    public GameObject speciesObjectListSelect;
    protected SpeciesListSelectScrollView speciesListSelectScrollView;
    protected RectTransform rectTransform;
    public Button closeButton;
    public LineRenderer timeLineCurser;
    public GameObject statsTextPrefab;
    public Text genText;
    public Text maxText;
    public Text minText;
    public Text medianText;
    public Text meanText;
    public bool isOver;
    protected ObjectPoolCollection lineObjectPool = new ObjectPoolCollection();
    protected ObjectPoolCollection textObjectPool = new ObjectPoolCollection();
    protected List<GameObject> lines = new List<GameObject>();

    /// <summary>
    /// setup species callback
    /// </summary>
    private void Init()
    {
        // Init runs from both Start and Show, so this guard keeps the select listener and the zoom
        // callback from being registered twice.
        if (speciesListSelectScrollView != null) {
            return;
        }

        speciesListSelectScrollView = speciesObjectListSelect.GetComponent<SpeciesListSelectScrollView>();
        speciesListSelectScrollView.onSelectSpeciesObject.AddListener(SpeciesObjectSelectEvent);
        GameManager.instance.cameraManager.OnZoomChange(OnZoomChange);
    }

    /// <summary>
    /// setup event handers
    /// </summary>
    void Start()
    {
        closeButton.onClick.AddListener(CloseButtonClickEvent);
        Init();
    }

    /// <summary>
    /// close button callback
    /// </summary>
    private void CloseButtonClickEvent()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// hadle specis select events. Draw the trend line
    /// </summary>
    /// <param name="speciesObject"></param>
    private void SpeciesObjectSelectEvent(SpeciesObject speciesObject)
    {
        DrawSpeciesLines(speciesObject);
    }

    /// <summary>
    /// Check mouse over and draw time cuser and text stats
    /// </summary>
    void Update()
    {
        if (!isOver) {
            return;
        }

        Vector2 localPoint;
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, Input.mousePosition, Camera.main, out localPoint)) {
            return;
        }

        // A zero xOffset means Show has not laid out the graph yet. A pointer inside the left
        // margin has no generation under it.
        if (xOffset.Equals(0) || localPoint.x < xOffset) {
            return;
        }

        // This snaps the pointer to the nearest generation. With xOffset 100 and xInc 30, a
        // pointer at x 175 gives round(2.5), which is 2 under Mathf.Round's round-half-to-even
        // rule.
        var gen = (int)Mathf.Round((localPoint.x - xOffset) / xInc);
        var xVal = gen * xInc + xOffset;

        var posStart = new Vector2(localPoint.x, 0);
        var posEnd = new Vector2(localPoint.x, rectTransform.rect.height);
        if (timeLineCurser == null) {
            // The cursor is drawn through DrawLine, so it also goes into the lines list. The next
            // Show hides it along with the graph lines and lets it go, so it is drawn again here.
            timeLineCurser = DrawLine(new List<Vector3>() { posStart, posEnd }, new Color(0, 0, 0, 0.5f));
        }
        else {
            if (!timeLineCurser.gameObject.activeInHierarchy) {
                timeLineCurser.gameObject.SetActive(true);
            }

            timeLineCurser.SetPosition(0, posStart);
            timeLineCurser.SetPosition(1, posEnd);
        }

        GenerationScoreResultData generationScoreResultData = null;
        // The loop does not break, so if several entries share a generation the last one wins.
        foreach (var genData in gameMode.trainBasicGameModeSaveStateData.generationScores) {
            if (genData.generation.Equals(gen)) {
                generationScoreResultData = genData;
            }
        }

        // Generations with no score record show the cursor but leave the text labels where they
        // were.
        if (generationScoreResultData == null) {
            return;
        }

        var genStr = "Gen: " + generationScoreResultData.generation;
        var posGen = new Vector2(localPoint.x, rectTransform.rect.height);
        if (genText == null) {
            genText = DrawText(genStr, posGen, Color.black);
        }
        else {
            genText.transform.localPosition = posGen;
            genText.text = genStr;
        }

        var maxStr = "Max: " + generationScoreResultData.max;
        // Labels use the same y mapping as the plotted lines, so each label sits on the point it
        // describes.
        var posMax = new Vector2(localPoint.x, yInc * (generationScoreResultData.max - minScore));
        if (maxText == null) {
            maxText = DrawText(maxStr, posMax, Color.red);
        }
        else {
            maxText.transform.localPosition = posMax;
            maxText.text = maxStr;
        }

        var minStr = "Min: " + generationScoreResultData.min;
        var posMin = new Vector2(localPoint.x, yInc * (generationScoreResultData.min - minScore));
        if (minText == null) {
            minText = DrawText(minStr, posMin, Color.blue);
        }
        else {
            minText.transform.localPosition = posMin;
            minText.text = minStr;
        }

    }

    /// <summary>
    /// get or make a text object and position it and set the message and color
    /// used by time line curser update
    /// </summary>
    /// <param name="message"></param>
    /// <param name="vector"></param>
    /// <param name="color"></param>
    /// <returns></returns>
    public Text DrawText(string message, Vector3 vector, Color color)
    {
        var obj = textObjectPool.GetInActive();
        Text text = null;

        if (obj == null) {
            // New text is parented to the stat board with worldPositionStays false. This makes the
            // passed position act as a local offset inside the board.
            obj = Instantiate(statsTextPrefab, vector, Quaternion.identity);
            obj.transform.SetParent(statDisplayBoard.transform, false);
            text = obj.GetComponent<Text>();
            textObjectPool.objects.Add(obj);
        }
        else {
            obj.SetActive(true);
            text = obj.GetComponent<Text>();
            // A reused text object is placed inside the board, as a new one is.
            obj.transform.localPosition = vector;
        }

        text.text = message;

        return text;
    }

    /// <summary>
    /// width of lines change with the zoom level of camera
    /// </summary>
    private void OnZoomChange()
    {

        foreach (var obj in lines) {
            var line = obj.GetComponent<LineRenderer>();
            // The width is read from the camera manager on each zoom so that lines keep a fixed
            // look on screen.
            line.startWidth = GameManager.instance.cameraManager.UILineBaseWidth();
            line.endWidth = line.startWidth;
        }
    }

    /// <summary>
    /// Show and setup the scrollview/species select or the min/max/mean lines etc..
    /// </summary>
    public void Show()
    {
        Init();
        gameMode = (TrainBasicGameMode)GameManager.instance.gameMode;

        // Old lines are only deactivated, which leaves them in the pool so DrawLine can reuse
        // them. Clearing the list just stops hiding and zoom updates from touching them twice. The
        // cursor is one of them, so it is let go, and a line that reuses it is not moved by Update.
        foreach (var obj in lines) {
            if (obj != null) {
                obj.gameObject.SetActive(false);
            }
        }

        lines.Clear();
        timeLineCurser = null;

        rectTransform = (RectTransform)statDisplayBoard.transform;
        var speciesList = gameMode.speciesManager.species.Values.ToList<SpeciesObject>();
        speciesListSelectScrollView.Setup(speciesList);
        maxGeneration = gameMode.trainBasicGameModeSaveStateData.generation;

        if (timelineRenderMode == SpeciesStatsPanelTimelineRenderMode.RELATIVE_TIME) {
            // In relative mode the x range starts at one generation and grows only from the
            // recorded scores, not from the current generation count.
            maxGeneration = 1;
        }

        maxScore = 0f;
        minScore = 0f;

        var speciesMap = gameMode.speciesManager.species;

        // The first pass fixes the score and generation bounds. The x and y scales below need them
        // before any point is placed.
        foreach (var generationScoreResultData in gameMode.trainBasicGameModeSaveStateData.generationScores) {
            if (generationScoreResultData.max > maxScore) {
                maxScore = generationScoreResultData.max;
            }

            if (generationScoreResultData.min < minScore) {
                minScore = generationScoreResultData.min;
            }

            if (generationScoreResultData.generation > maxGeneration) {
                maxGeneration = generationScoreResultData.generation;
            }
        }

        var scoreDiff = maxScore - minScore;

        // If every score is equal, or all are zero, the difference is set to 1 so the division
        // below cannot divide by zero.
        if (scoreDiff.Equals(0)) {
            scoreDiff = 1;
        }

        // This keeps xInc finite when no generation has completed.
        if (maxGeneration.Equals(0)) {
            maxGeneration = 1;
        }

        xInc = rectTransform.rect.width * 0.75f / maxGeneration;
        yInc = rectTransform.rect.height / scoreDiff;
        xOffset = (int)Mathf.Round(rectTransform.rect.width * 0.25f);

        DrawZeroLine();

        var maxList = new List<Vector3>();
        var minList = new List<Vector3>();
        var meanList = new List<Vector3>();
        var medianList = new List<Vector3>();

        foreach (var generationScoreResultData in gameMode.trainBasicGameModeSaveStateData.generationScores) {
            var gen = generationScoreResultData.generation;

            if (generationScoreResultData.max > maxScore) {
                maxScore = generationScoreResultData.max;
            }

            // Since the first pass already found the bounds, the min and max checks inside this
            // loop never change them, and all points share one scale.
            maxList.Add(new Vector2(xInc * gen + xOffset, yInc * (generationScoreResultData.max - minScore)));
            minList.Add(new Vector2(xInc * gen + xOffset, yInc * (generationScoreResultData.min - minScore)));

            if (generationScoreResultData.min < minScore) {
                minScore = generationScoreResultData.min;
            }

            medianList.Add(new Vector2(xInc * gen + xOffset, yInc * (generationScoreResultData.median - minScore)));
            meanList.Add(new Vector2(xInc * gen + xOffset, yInc * (generationScoreResultData.mean - minScore)));
        }

        DrawLine(maxList, Color.red);
        DrawLine(minList, Color.blue);
        DrawLine(medianList, Color.green);
        DrawLine(meanList, Color.yellow);
    }

    /// <summary>
    /// Do the math to realtime or relative time and pick color for a line and draw
    /// </summary>
    /// <param name="speciesObject"></param>
    private void DrawSpeciesLines(SpeciesObject speciesObject)
    {
        // Each channel is kept between 128 and 255, so species lines are pale, random colors.
        // Reselecting a species may pick a different color.
        var color = new Color(UnityEngine.Random.Range(128f, 255f) / 255f, UnityEngine.Random.Range(128f, 255f) / 255f, UnityEngine.Random.Range(128f, 255f) / 255f);
        var vectList = new List<Vector3>();

        foreach (var key in speciesObject.historicalHighScores.Keys) {
            var score = speciesObject.historicalHighScores[key];
            var tKey = key;

            // historicalHighScores keys are counted from the species' own start. Real-time mode
            // adds startAge so the line lines up with global generations. Relative mode starts
            // every species at x 0.
            if (timelineRenderMode == SpeciesStatsPanelTimelineRenderMode.REAL_TIME) {
                tKey = key + speciesObject.startAge;
            }

            var vector = new Vector2(xInc * tKey + xOffset, yInc * (score - minScore));
            vectList.Add(vector);
        }

        DrawLine(vectList, color);
    }

    /// <summary>
    ///  special stat trend line used with DrawLine
    /// </summary>
    private void DrawZeroLine()
    {
        // The black baseline is drawn at score 0 and runs across the full generation range.
        var vectorStart = new Vector2(xInc * 0 + xOffset, yInc * (0 - minScore));
        var vectorEnd = new Vector2(xInc * maxGeneration + xOffset, yInc * (0 - minScore));
        var vectList = new List<Vector3>();
        vectList.Add(vectorStart);
        vectList.Add(vectorEnd);

        DrawLine(vectList, Color.black);
    }

    /// <summary>
    /// draws a line for a set of x,y points on the scoreboard
    /// </summary>
    /// <param name="vectors"></param>
    /// <param name="color"></param>
    /// <returns></returns>
    public LineRenderer DrawLine(List<Vector3> vectors, Color color)
    {
        var obj = lineObjectPool.GetInActive();
        LineRenderer lineRenderer = null;

        if (obj == null) {
            obj = new GameObject("StatLine");
            obj.transform.SetParent(statDisplayBoard.transform, false);
            lineRenderer = obj.AddComponent<LineRenderer>();
            // The line needs the UI sorting layer and a sprite shader, or it is hidden behind the
            // canvas and won't take a color.
            lineRenderer.sortingOrder = 1;
            lineRenderer.sortingLayerName = "UI";
            lineRenderer.material = new Material(Shader.Find("Sprites/Default"));
            lineObjectPool.objects.Add(obj);
        }
        else {
            obj.SetActive(true);
            lineRenderer = obj.GetComponent<LineRenderer>();
        }

        lineRenderer.positionCount = vectors.Count;
        // Positions are local to the stat board, matching the local coordinates computed from the
        // rect.
        lineRenderer.useWorldSpace = false;

        lineRenderer.startWidth = GameManager.instance.cameraManager.UILineBaseWidth();
        lineRenderer.endWidth = lineRenderer.startWidth;

        for (int i = 0; i < vectors.Count; i++) {
            var vector = vectors[i];
            lineRenderer.SetPosition(i, vector);
        }

        lineRenderer.material.color = color;
        lineRenderer.startColor = color;
        lineRenderer.endColor = color;

        // Every drawn line is recorded so that Show can hide it and zoom changes can resize it.
        lines.Add(obj);

        return lineRenderer;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isOver = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {

    }
}
