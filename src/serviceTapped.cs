/*
 * Handles one service worker who can be sent to a door with a pending demand. A tap on the worker
 * counts only after a demand bubble has set GameManager.demandTapped. If the numbers match, the
 * worker moves to that demand's door and plays its working animation; otherwise the selection is
 * cleared. Three seconds later returnToplace brings the worker back, credits the customer with a
 * served demand and starts its next demand. Separately, a new customer is generated after a random
 * 5 to 15 seconds.
 */
using UnityEngine;

public class serviceTapped : MonoBehaviour {
    public int numberofService;
    Vector3 pos;
    GameObject customerServing;
    bool canTapped = true;
    // Use this for initialization
    void Start () {
        // Remembers the starting spot so returnToplace can bring the worker back.
        pos = gameObject.transform.position;
	}

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 0.0f;
            if (canTapped)
            {
                if (gameObject.GetComponent<BoxCollider2D>().bounds.Contains(position) && GameManager.Instance.demandTapped != -1)
                {
                    if(GameManager.Instance.demandTapped == numberofService)
                    {
                        GameObject.Find("GamePlayBtn").GetComponent<AudioSource>().Play();
                        // Blocks further taps on this worker until returnToplace runs.
                        canTapped = false;
                        if (GameManager.Instance.IsTutorial)
                        {
                            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        }
                        // Hides the door's fourth child, so door hierarchies must keep that child
                        // order.
                        GameManager.Instance.doorOfDemand.transform.GetChild(3).gameObject.SetActive(false);
                        gameObject.transform.position = GameManager.Instance.doorOfDemand.transform.position;
                        gameObject.GetComponent<Animator>().Play("Working");
                        // Reads the customer before doorOfDemand is cleared two lines below.
                        customerServing = GameManager.Instance.doorOfDemand.GetComponent<doorTapping>().customerServing;
                        // Clearing the shared selection lets the player tap another demand bubble
                        // at once.
                        GameManager.Instance.demandTapped = -1;
                        GameManager.Instance.doorOfDemand = null;
                        // The float overload includes both ends, so the delay can be anywhere from
                        // 5 to 15 seconds.
                        float pick = UnityEngine.Random.Range(5f, 15f);
                        Invoke("delayTime", pick);
                        Invoke("returnToplace", 3);

                    }
                    else
                    {
                        // A wrong worker still uses up the selection, so the player must tap the
                        // bubble again.
                        GameManager.Instance.demandTapped = -1;
                        GameManager.Instance.doorOfDemand = null;
                        if (GameManager.Instance.IsTutorial)
                        {
                            GameObject.Find("Indicator").transform.position = new Vector3(-1.57f, -1.38f, 0f);
                            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = Color.white;
                        }

                    }
                }
            }
        }

    }

    void returnToplace()
    {
        gameObject.transform.position = pos;
        gameObject.GetComponent<Animator>().Play("Ideal");
        canTapped = true;
        // Credits the served demand, then starts the next one on the customer's own component.
        customerServing.GetComponent<Customer>().properlySeverdDemand++;
        customerServing.GetComponent<Customer>().StartCoroutine(customerServing.GetComponent<Customer>().generatingDemand());
        customerServing = null;
        GameObject.Find("TaskDone").GetComponent<AudioSource>().Play();

    }
    void delayTime()
    {
        GameObject.Find("GamePlay").GetComponent<GamePlay>().generatingCustomer();
    }
}
