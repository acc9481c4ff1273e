/*
 * Drives one demand bubble over a room door. settingDemand shows the bubble with a full timer bar
 * and a sound, and Update then either registers a tap or shrinks the bar until it runs out. A tap
 * stores the bubble's demandNumber and parent door in GameManager, where serviceTapped picks them
 * up to send the matching worker. If the bar empties first, the bubble hides itself and asks the
 * door's current customer to generate its next demand. The bubble must sit under a door that
 * carries doorTapping, with its timer bar as its second child.
 */
using UnityEngine;

public class demandTapping : MonoBehaviour
{
    public int demandNumber = -1;
    bool fortimer;
    bool canTapped = false;
    float counterForWaiting = 1;
    public void settingDemand(int i)
    {
        demandNumber = i;
        // Resets the timer bar, the second child, to its full height of 0.44 while keeping its
        // width.
        transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().size = new Vector2(transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().size.x, .44f);
        gameObject.GetComponent<AudioSource>().Play();
        counterForWaiting = 1;
        canTapped = true;
        if (GameManager.Instance.IsTutorial)
        {
            GameObject.Find("Indicator").transform.position = new Vector3(-1.57f, 0f, 0);
            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = Color.white;
        }
        else
        {
            // The timer is started only outside the tutorial, so a tutorial bubble waits until it
            // is tapped.
            fortimer = true;
        }
    }
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 0.0f;
            if (canTapped)
            {
                // The GameManager check lets only one demand be selected at a time. Taps on other
                // bubbles are ignored until serviceTapped resets demandTapped to -1.
                if (gameObject.GetComponent<BoxCollider2D>().bounds.Contains(position) && GameManager.Instance.demandTapped == -1)
                {
                    // Stopping the timer means a selected demand cannot expire while the player
                    // chooses a worker.
                    fortimer = false;
                   
              
                    GameManager.Instance.demandTapped = demandNumber;
                    GameObject.Find("GamePlayBtn").GetComponent<AudioSource>().Play();
                    GameManager.Instance.doorOfDemand = transform.parent.gameObject;
                    if (GameManager.Instance.IsTutorial)
                    {
                        GameObject.Find("Indicator").transform.position = new Vector3(-1.57f, -1.38f, 0f);
                        GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = Color.white;
                    }
                }
            }
        }



        if (fortimer)
        {
            if (transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().size.y > 0)
            {
                // Shrinks by 0.01 units per scaled second, so a full 0.44 bar lasts about 44
                // seconds. It freezes while timeScale is 0.
                transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().size = new Vector2(transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().size.x, transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().size.y - (.01f * Time.deltaTime));
            }
            else
            {
                // On timeout the bubble deactivates itself. The coroutine is started on the
                // customer's Customer component, so it is not tied to this now-inactive object.
                fortimer = false;
                canTapped = false;
                gameObject.SetActive(false);
                transform.parent.gameObject.GetComponent<doorTapping>().customerServing.GetComponent<Customer>().StartCoroutine(transform.parent.gameObject.GetComponent<doorTapping>().customerServing.GetComponent<Customer>().generatingDemand());
            }
        }
    }
}
