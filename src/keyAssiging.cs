/*
 * Runs the reception desk that hands each arriving customer a room. CustomerOnDesk stores the
 * customer, starts the desk animation and makes the desk tappable. A tap on the desk gathers every
 * room that is unlocked and not occupied, and one second later forDelay picks one of those rooms
 * and links it to the customer. The chosen door receives the customer and becomes tappable. The
 * customer receives the room, its index in Rooms and the matching image from roomImages, so
 * roomImages must follow the same order as Rooms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class keyAssiging : MonoBehaviour {
    public List<GameObject> Rooms;
    public List<GameObject> UnlockedRooms;
    public GameObject customerServing;
    bool canbetapped;
    public GameObject recepitionist;
    // Use this for initialization

    public Sprite[] roomImages;
	void Start () {
        canbetapped = false;
        customerServing = null;
	}
	public void CustomerOnDesk(GameObject customer)
    {
        this.gameObject.GetComponent<Animator>().enabled = true;
        canbetapped = true;
        customerServing = customer;
        // Clears the previous customer's candidate rooms; the list is refilled only when the desk
        // is tapped.
        UnlockedRooms.Clear();

    }

    public void CustomerLeaving()
    {
        
            canbetapped = false;
        
        
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 0.0f;
            // CanTap is false while an unlock panel is open, so the desk ignores taps then.
            if(canbetapped && GameManager.Instance.CanTap)
            {
                if (gameObject.GetComponent<BoxCollider2D>().bounds.Contains(position))
                {
                    GameObject.Find("GamePlayBtn").GetComponent<AudioSource>().Play();
                    canbetapped = false;
                    recepitionist.GetComponent<Animator>().enabled = true;
                    this.gameObject.GetComponent<Animator>().enabled = false;
                    // Rebind returns the desk to its default pose after its animator is switched
                    // off.
                    this.gameObject.GetComponent<Animator>().Rebind();

                    for(int i=0; i < Rooms.Count; i++)
                    {
                        if ( (!Rooms[i].GetComponent<doorTapping>().isLocked) && (!Rooms[i].GetComponent<doorTapping>().isOccupied) )
                        {
                            UnlockedRooms.Add(Rooms[i]);
                            
                        }
                    }
                   // Invoke runs on scaled time, so this one-second delay stops while the game is
                   // paused.
                   Invoke("forDelay", 1);
                }
            }



        }
    }
    void forDelay()
    {
        int pick = 0;
        if (GameManager.Instance.IsTutorial)
        {
            GameObject.Find("Indicator").transform.position = new Vector3(-1.53f, .04f, 0f);
            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = Color.white;
            // The tutorial always takes the first free room in Rooms order, which matches where
            // the indicator is placed.
            pick = 0;
        }
        else
        {
            // The int overload excludes the upper bound, so with three free rooms pick is 0, 1 or
            // 2.
            pick = UnityEngine.Random.Range(0, UnlockedRooms.Count);
        }
        customerServing.GetComponent<Customer>().roomNumber = Rooms.IndexOf((UnlockedRooms[pick]));

        recepitionist.GetComponent<Animator>().enabled = false;
        recepitionist.GetComponent<Animator>().Rebind();
        customerServing.GetComponent<Customer>().room = UnlockedRooms[pick];
        customerServing.GetComponent<Customer>().setRoomImage(roomImages[Rooms.IndexOf((UnlockedRooms[pick]))]);
        UnlockedRooms[pick].GetComponent<doorTapping>().canTapped = true;
        UnlockedRooms[pick].GetComponent<BoxCollider2D>().enabled = true;
        UnlockedRooms[pick].GetComponent<doorTapping>().customerServing = customerServing;
        // When only one candidate was left, this assignment fills it, so GameManager is told that
        // no room is available.
        if ((UnlockedRooms.Count - 1) == 0)
        {
            GameManager.Instance.isRoomAvailble = false;
        }
    }
}
