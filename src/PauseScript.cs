/*
 * Toggles pause on Escape while the snake's behaviour still exists. Start finds the pause panel,
 * snake head and food spawner by name and hides the panel. Each press then flips the cursor lock,
 * the panel, and the enabled state of SnakeBehaviour and foodSpawner, so both stop updating while
 * paused. Pausing copies the score text into the pause display, and every toggle plays the click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScript : MonoBehaviour
{
    private GameObject pause;
    private GameObject snake;
    private GameObject spawner;

    private bool paused;

    // Start is called before the first frame update
    void Start()
    {
        pause = GameObject.Find("Pause");
        snake = GameObject.Find("Head");
        spawner = GameObject.Find("FoodSpawner");

        // Hidden only after the lookup, since GameObject.Find skips inactive objects.
        pause.SetActive(false);
        
        paused = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles between paused and running, until game over.
        if (Input.GetKeyDown("escape") && snake.GetComponent<SnakeBehaviour>() != null)
        {
            if (paused)
            {
                Cursor.lockState = CursorLockMode.Locked;
                pause.SetActive(false);
                paused = false;

                snake.GetComponent<SnakeBehaviour>().enabled = true;
                spawner.GetComponent<foodSpawner>().enabled = true;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                pause.SetActive(true);
                paused = true;

                snake.GetComponent<SnakeBehaviour>().enabled = false;
                spawner.GetComponent<foodSpawner>().enabled = false;
                GameObject.Find("ScDS").GetComponent<Text>().text = GameObject.Find("SCORE").GetComponent<Text>().text;
            }
            GameObject.Find("Clic").GetComponent<AudioSource>().Play();
        }
    }
}
