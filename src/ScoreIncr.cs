using UnityEngine;
using UnityEngine.UI;

public class ScoreIncr : MonoBehaviour
{
    private int score;
    private Text text;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        score = 0;
    }

    /// <summary>
    /// Adds one point and rewrites the label as, for example, "SCORE-3".
    /// </summary>
    public void ScoreUp()
    {
        score = score + 1;
        text.text = "SCORE-" + score.ToString();
    }
}
