/*
 * Controls one door in the hotel scene; a door is locked, free or occupied by a customer. Start
 * restores the unlocked state from PlayerPrefs using the door's object name as the key. For the
 * chef, sweeper and laundry doors it also shows the staff character and counts it in
 * GameManager.generatingDemand. A tap on a locked door opens its unlock panel and pauses the game,
 * and settingLocktoFalse undoes that pause. A tap on a free door that keyAssiging has marked
 * tappable sends the assigned customer into the room and restarts its timer.
 */
using UnityEngine;

public class doorTapping : MonoBehaviour {

    public bool isLocked = true;
    public bool isOccupied = true;
    public bool canTapped = false;
    public GameObject UnlockAt;
    public GameObject customerServing;
    public GameObject character;

    void Start()
    {
        // A stored value of 1 marks the door as unlocked; a missing key reads as 0, so doors start
        // locked.
        if(PlayerPrefs.GetInt(transform.name) == 1)
        {
            // Hides the third child once the door is unlocked, so the door's child order matters.
            transform.GetChild(2).gameObject.SetActive(false);
            isLocked = false;
            isOccupied = false;
            canTapped = false;
            if (name == "ChefDoor"|| name == "SweeperDoor"|| name == "LaundryDoor")
            {
                character.SetActive(true);
                GameManager.Instance.generatingDemand++;
            }
        }


    }

    // Update is called once per frame
    void Update () {

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 0.0f;
            if (gameObject.GetComponent<BoxCollider2D>().bounds.Contains(position))
            {
                if (isLocked)
                {
                   
                    GameObject.Find("GamePlayBtn").GetComponent<AudioSource>().Play();
                    UnlockAt.SetActive(true);
                    GameManager.Instance.CanTap = false;
                    // Setting timeScale to 0 pauses scaled-time work such as demand timers and
                    // Invoke delays, while Update keeps running.
                    Time.timeScale = 0;
                    // Mutes every generated customer and turns off the colliders of all rooms and
                    // staff doors. settingLocktoFalse reverses each of these steps, so any change
                    // here must be mirrored there.
                    for (int i = 0; i< GameObject.Find("GamePlay").GetComponent<GamePlay>().GeneratedCustomer.Count; i++)
                    {
                        GameObject.Find("GamePlay").GetComponent<GamePlay>().GeneratedCustomer[i].GetComponent<AudioSource>().volume = 0;

                    }

                    for (int i = 0; i < GameObject.Find("keygride").GetComponent<keyAssiging>().Rooms.Count; i++)
                    {
                        GameObject.Find("keygride").GetComponent<keyAssiging>().Rooms[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                    GameObject.Find("ChefDoor").GetComponent<BoxCollider2D>().enabled = false;
                    GameObject.Find("SweeperDoor").GetComponent<BoxCollider2D>().enabled = false;
                    GameObject.Find("LaundryDoor").GetComponent<BoxCollider2D>().enabled = false;
                }
                else if (isOccupied == false && canTapped == true)
                {
                    

                    GameObject.Find("GamePlayBtn").GetComponent<AudioSource>().Play();
                    // Marks the room occupied right away, so keyAssiging's next scan of free rooms
                    // skips it.
                    isOccupied = true;
                    canTapped = false;
                     
                    if (name != "ChefDoor"|| name != "SweeperDoor"|| name != "LaundryDoor")
                    {
                        if (GameManager.Instance.IsTutorial)
                        {
                            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
                        }
                        // The collider stays off until keyAssiging turns it back on the next time
                        // it assigns this room.
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        GameManager.Instance.CanTap = true;
                        GameManager.Instance.forCustomers = true;
                        // Sends the customer that keyAssiging stored in customerServing to this
                        // room and restarts that customer's timer.
                        customerServing.GetComponent<Customer>().towardsRoom();
                        customerServing.GetComponent<Customer>().resetingtimer();

                    }
                }
            }
        }

    }

    /// <summary>
    /// Closes the unlock panel and resumes play. It restores timeScale to 1, CanTap to true and
    /// each customer's volume to 1, and re-enables the room and staff door colliders.
    /// </summary>
    public void settingLocktoFalse()
    {
        UnlockAt.SetActive(false);
        GameManager.Instance.CanTap = true;
        Time.timeScale = 1;
        for (int i = 0; i < GameObject.Find("GamePlay").GetComponent<GamePlay>().GeneratedCustomer.Count; i++)
        {
            GameObject.Find("GamePlay").GetComponent<GamePlay>().GeneratedCustomer[i].GetComponent<AudioSource>().volume = 1;

        }
        for (int i = 0; i < GameObject.Find("keygride").GetComponent<keyAssiging>().Rooms.Count; i++)
        {
            GameObject.Find("keygride").GetComponent<keyAssiging>().Rooms[i].GetComponent<BoxCollider2D>().enabled = true;
        }
        GameObject.Find("ChefDoor").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.Find("SweeperDoor").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.Find("LaundryDoor").GetComponent<BoxCollider2D>().enabled = true;
    }
}
