using UnityEngine;

public class food : MonoBehaviour
{
    public GameObject scr;
    ScoreIncr score;
    // Start is called before the first frame update
    void Start()
    {
        scr = GameObject.Find("SCORE");
        score = scr.GetComponent<ScoreIncr>();
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Any collision consumes the food and adds one point, whatever it touched.
        Destroy(this.gameObject);
        score.ScoreUp();
    }
}
