/*
 * Spawns food at random points inside the same centered square the snake uses, without the 0.25
 * margin. Update accumulates time until it reaches spawnTime plus an offset within ±spawnRand,
 * drawn anew each frame. It then instantiates food and tests the spot with Check. Clear food lives
 * 10 seconds and resets the timer; blocked food is destroyed at once and the timer keeps running,
 * so another attempt can follow on a later frame.
 */
using UnityEngine;

public class foodSpawner : MonoBehaviour
{
    public GameObject prefab;
    public Camera cam;

    public float time;
    public float spawnTime;
    public float spawnRand;

    private Vector3 leftBottomCorner;
    private Vector3 rightUpCorner;
    void Start()
    {
        time = 0;

        leftBottomCorner = cam.ScreenToWorldPoint(new Vector3((cam.pixelWidth - cam.pixelHeight) / 2f, 0, 0));
        rightUpCorner = cam.ScreenToWorldPoint(new Vector3((cam.pixelWidth + cam.pixelHeight) / 2f, cam.pixelHeight, 0));
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time >= spawnTime +
            Random.Range(-spawnRand, spawnRand)) {

            GameObject food = spawnFood();

            if (Check(food))
            {
                Destroy(food, 10);
                time = 0;
            }
            else
            {
                Destroy(food, 0);
            }
        }
    }

    private GameObject spawnFood()
    {
        Vector3 randomV3 = new Vector3(
            Random.Range(leftBottomCorner.x, rightUpCorner.x),
            Random.Range(leftBottomCorner.y, rightUpCorner.y),
            0
            );

        return Instantiate(prefab, randomV3, Quaternion.identity);
    }

    private bool Check(GameObject obj)
    {
        CircleCollider2D coll = obj.GetComponent<CircleCollider2D>();

        RaycastHit2D[] result = new RaycastHit2D[1];
        // Each Cast sweeps the circle 0.15 units in one direction, and a nonzero total means
        // something lies nearby.
        int resultCount = coll.Cast(Vector2.up, result, 0.15f, false) +
            coll.Cast(Vector2.right, result, 0.15f, false) +
            coll.Cast(Vector2.left, result, 0.15f, false) +
            coll.Cast(Vector2.down, result, 0.15f, false);
        if (resultCount > 0) {
            return false;
        }
        return true;
    }
}
