/*
 * Drives the snake. Each frame the head turns with the horizontal axis, and its position is pushed
 * onto the front of path. It then moves forward, wrapping across a square play area, and TailLogic
 * places the tail segments at gap intervals along path. Start builds that square from the camera
 * and spawns fifteen segments. Touching food adds five segments; any other collision ends the game
 * and destroys this component, which also stops PauseScript from toggling.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SnakeBehaviour : MonoBehaviour
{
    public GameObject tail;
    public Camera cam;
    public float speed;
    /// <summary>
    /// Path distance between successive tail segments.
    /// </summary>
    public float gap = 0.15f;

    List<Transform> tails = new List<Transform>();
    List<Vector3> path = new List<Vector3>();

    Vector3 leftBottomCorner;
    Vector3 rightUpCorner;

    private GameObject death;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        death = GameObject.Find("GameOver");
        death.SetActive(false);
        Screen.SetResolution(Screen.height, Screen.height, true);

        // Screen x from (width-height)/2 to (width+height)/2 spans a centered square as wide as
        // the screen is tall; e.g. 1920x1080 gives x from 420 to 1500.
        leftBottomCorner = cam.ScreenToWorldPoint(new Vector3((cam.pixelWidth - cam.pixelHeight) / 2f, 0, 0));
        rightUpCorner = cam.ScreenToWorldPoint(new Vector3((cam.pixelWidth + cam.pixelHeight) / 2f, cam.pixelHeight, 0));
        // Widens the bounds by 0.25 on each side, so wrapping happens just outside the visible
        // square.
        leftBottomCorner -= new Vector3(0.25f, 0.25f, 0);
        rightUpCorner += new Vector3(0.25f, 0.25f, 0);

        GrowTail(15);
    }

    // Update is called once per frame
    void Update()
    {
        SnakeRotation();
        path.Insert(0, transform.position);

        SnakeMov();

        TailLogic();
    }

    void SnakeMov()
    {
        transform.position += transform.up * Time.deltaTime * speed;
        
        if (transform.position.y < leftBottomCorner.y)
        {
            transform.position = new Vector3(transform.position.x, rightUpCorner.y, 0);
        }
        if (transform.position.y > rightUpCorner.y)
        {
            transform.position = new Vector3(transform.position.x, leftBottomCorner.y, 0);
        }
        if (transform.position.x < leftBottomCorner.x)
        {
            transform.position = new Vector3(rightUpCorner.x, transform.position.y, 0);
        }
        if (transform.position.x > rightUpCorner.x)
        {
            transform.position = new Vector3(leftBottomCorner.x, transform.position.y, 0);
        }
    }

    void TailLogic()
    {
        float distance = 0;
        int count = 0;

        // Walks path from newest to oldest, summing distance; segment count is placed once
        // distance passes gap*(count+1).
        for (int i = 0; i < path.Count - 2; i++)
        {

            Vector3 dir = path[i + 1] - path[i];

            // A step of 5 or more, such as a wrap across the area, adds only 0.1 to distance.
            if (dir.magnitude >= 5)
            {
                distance += 0.1f;
            }
            else
            {
                distance += dir.magnitude;
            }

            if (distance > gap * (count + 1))
            {
                if (dir.magnitude >= 5)
                {
                    // Across such a jump the segment snaps to path[i] without advancing count, so
                    // the same segment may be placed again on the next point.
                    tails[count].position = path[i];
                }
                else
                {
                    // Interpolates forward from path[i + 1] by the overshoot, e.g. distance 0.34 with
                    // gap 0.15 and count 1 gives 0.04 against dir.
                    dir = dir.normalized * (distance - gap * (count + 1));

                    tails[count].position = path[i + 1] - dir;

                    count++;

                }
            }
            // Once the walked distance covers the whole tail, all points after i+1 are dropped;
            // e.g. 15 segments with gap 0.15 keep about 2.25 units of path.
            if (distance > gap * tails.Count)
            {
                path.RemoveRange(i + 1, path.Count - i - 1);
                return;
            }
        }
    }

    void SnakeRotation()
    {
        
        if (Input.GetAxis("Horizontal") != 0)
        {
            transform.Rotate(Vector3.forward * speed * 120 * Time.deltaTime * -Input.GetAxis("Horizontal") );
        }
    }

    void GrowTail(int count)
    {
        Vector3 pos;
        // New segments start stacked on the last segment, or on the head if there are none;
        // TailLogic spreads them out over the following frames.
        if (tails.Count > 0)
        {
            pos = tails[tails.Count - 1].position;
        }
        else
        {
            pos = transform.position;
        }

        for (int i = 0; i < count; i++)
        {
            GameObject newTail = Instantiate(tail, pos, Quaternion.identity);
            tails.Add(newTail.GetComponent<Transform>());

        }
    }

    void GameOver()
    {
        Cursor.lockState = CursorLockMode.None;
        GameObject.Find("Death").GetComponent<AudioSource>().Play();
        death.SetActive(true);
        GameObject.Find("ScDS").GetComponent<Text>().text = GameObject.Find("SCORE").GetComponent<Text>().text;
        Destroy(GameObject.Find("FoodSpawner"));
        Destroy(GameObject.Find("Music"));
        Destroy(this);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "food")
        {
            GrowTail(5);
        } else
        {
            GameOver();
        }
    }
}
