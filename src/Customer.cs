/*
 * Drives one hotel guest through its whole visit as a chain of DOTween moves: it walks in to one
 * of four sofas and waits there, goes to the desk when tapped, walks upstairs to a room once sent
 * there, posts demands from inside the room, then comes back down to check out and leave. Each
 * tween's OnComplete starts the next leg, and at every stop the code swaps which child sprite set
 * is shown. A shrinking timer bar runs in Update while the guest waits on the sofa or at the desk,
 * and sends the guest off unhappy when it runs out. Shared GameManager flags (forCustomers,
 * isRoomAvailble, isOncounter, CanTap) make sure only one guest at a time uses the desk or the
 * checkout counter. The wherefrom field records the last place the guest waited, and
 * sendingCustomerBack reads it to pick the exit route.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Only the child indices appear in code. Child 0 is shown while walking sideways. Child 1 is shown
/// on stairs and for checkout, and has a collider for the checkout tap. Child 2 has an Animator
/// that plays "backIdeal". Child 3 is the seated pose, with the collider for the desk tap. Child 4
/// shows the room image. Child 5 holds the timer bar as its child 0. Child 6 is a sprite that is
/// faded in and out.
/// </summary>
public class Customer : MonoBehaviour
{
    /// <summary>
    /// Takes values 0–3, and the value picks the left pair (0, 1) or the right pair (2, 3) of sofa
    /// routes. It is set to -1 once the guest has left the sofa on the unhappy route.
    /// </summary>
    public int sofaNumber = -1;
    /// <summary>
    /// Takes values 0–5. Rooms 0–2 are reached at y 0.308 and rooms 3–5 at y 1.592, and within each
    /// group the value sets the door x. It is set to -1 when the guest heads to checkout or leaves
    /// from the desk.
    /// </summary>
    public int roomNumber = -1;
    /// <summary>
    /// Counts the demands posted so far, starting at -1. generatingDemand posts one more only while
    /// Demand is larger than this count, so a guest with Demand d posts d+1 demands.
    /// </summary>
    private int generatedDemands = -1;
    public GameObject room;
    public bool canTapped;
    /// <summary>
    /// Set once in doorclosing to a value from 0 to AverageTask-1. It sets how many demands this
    /// guest makes.
    /// </summary>
    private int Demand;
    /// <summary>
    /// Written by other code. It is passed on to CoinsGeneration when the guest reaches the counter
    /// at checkout.
    /// </summary>
    public int properlySeverdDemand;
    /// <summary>
    /// While true, Update shrinks the timer bar each frame. It is cleared when the guest is tapped
    /// off the sofa, when resetingtimer runs, and when the bar runs out.
    /// </summary>
    private bool forTimer;
    /// <summary>
    /// Holds 1 once seated on a sofa, 2 once waiting at the desk, and 3 once back at the counter
    /// after checkout. sendingCustomerBack branches on it, and with any other value it does
    /// nothing.
    /// </summary>
    private int wherefrom;
    // Start is called before the first frame update
    void Start()
    {
        
        // Sofas 0 and 1 share the entry walk to x 0.45 and then down the step to y -2.11, and
        // split only for the last leg. Sofas 2 and 3 use the same pattern from x 1.36. A
        // sofaNumber outside 0–3 starts no movement at all.
        if(sofaNumber==0 || sofaNumber == 1)
        {
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.transform.DOMoveX(0.45f, 5).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Hides the side-walk sprites and shows child 1 for the step down.
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                gameObject.transform.GetChild(1).gameObject.SetActive(true);
                // The scale and move tweens are both 2 seconds long and run at the same time, so
                // the guest shrinks while stepping down and both finish together.
                gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 2).SetEase(Ease.Linear);
                gameObject.transform.DOMoveY(-2.11f, 2).SetEase(Ease.Linear).OnComplete(() =>
                {
                    gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    // Flips the guest with a negative x scale so it faces left while walking to
                    // sofa 0 or 1.
                    gameObject.transform.localScale = new Vector3(-0.9f, 0.9f, 1);
                    // Multiplies the sorting orders of the walking sprites by 10 so they draw
                    // above scenery on the lower floor. The divide by 10 on arrival at the sofa
                    // reverses it. For example, an order of 3 becomes 30 and then 3 again.
                    changingSortingOrder(false, 10, 0);
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    // Sofa 0 is the closer one, 1.17 units away, reached in 2 seconds. Sofa 1 is
                    // 2.226 units away, reached in 4 seconds.
                    if (sofaNumber == 0) {
                        gameObject.transform.DOMoveX(-0.72f, 2).OnComplete(() =>
                        {
                            gameObject.GetComponent<AudioSource>().Stop();
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            // Shows the seated pose and enables its collider, which is the target
                            // of the desk tap in Update.
                            gameObject.transform.GetChild(3).gameObject.SetActive(true);
                            gameObject.transform.GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                            changingSortingOrder(true, 10, 0);
                            // Shows the patience timer bar. Update only shrinks it once forTimer
                            // is true.
                            gameObject.transform.GetChild(5).gameObject.SetActive(true);
                            // Marks the guest as waiting on a sofa, so a timeout takes the sofa
                            // exit route in sendingCustomerBack.
                            wherefrom = 1;
                            
                            canTapped = true;
                            // Only the sofa 0 arrival looks at the tutorial. There it moves the
                            // Indicator onto this guest and leaves the timer off, so a tutorial
                            // guest on sofa 0 cannot run out of patience. Sofas 1–3 always start
                            // the timer.
                            if (GameManager.Instance.IsTutorial)
                            {
                                GameObject.Find("Indicator").transform.position = new Vector3(-0.69f, -2.48f, 0);
                                GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = Color.white;
                            }
                            else
                            {
                                forTimer = true;
                            }
                        });
                    }

                    if(sofaNumber==1)
                    {
                        gameObject.transform.DOMoveX(-1.776f, 4).OnComplete(() =>
                        {
                            gameObject.GetComponent<AudioSource>().Stop();
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            gameObject.transform.GetChild(3).gameObject.SetActive(true);
                            gameObject.transform.GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                            changingSortingOrder(true, 10, 0);
                            gameObject.transform.GetChild(5).gameObject.SetActive(true);
                            wherefrom = 1;

                            forTimer = true;
                            canTapped = true;
                        });
                    }
                });
            });
        }

        // Mirrors the sofa 0/1 route on the right side. Here the x scale stays positive after the
        // step down, so the guest keeps facing right.
        if (sofaNumber == 2 || sofaNumber == 3)
        {
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.transform.DOMoveX(1.36f, 5).SetEase(Ease.Linear).OnComplete(() =>
            {
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                gameObject.transform.GetChild(1).gameObject.SetActive(true);
                gameObject.transform.DOScale(new Vector3(0.9f, 0.9f, 1), 2).SetEase(Ease.Linear);
                gameObject.transform.DOMoveY(-2.11f, 2).SetEase(Ease.Linear).OnComplete(() =>
                {
                    gameObject.transform.GetChild(1).gameObject.SetActive(false);
                    changingSortingOrder(false, 10, 0);
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    if (sofaNumber == 2)
                    {
                        // Sofa 2 is 1.187 units from x 1.36 and is reached in 2 seconds. Sofa 3 is
                        // 2.095 units away and is reached in 4 seconds.
                        gameObject.transform.DOMoveX(2.547f, 2).OnComplete(() =>
                        {
                            gameObject.GetComponent<AudioSource>().Stop();
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            gameObject.transform.GetChild(3).gameObject.SetActive(true);
                            gameObject.transform.GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                            changingSortingOrder(true, 10, 0);
                            gameObject.transform.GetChild(5).gameObject.SetActive(true);
                            wherefrom = 1;

                            forTimer = true;
                            canTapped = true;

                        });
                    }

                    if (sofaNumber == 3)
                    {
                        gameObject.transform.DOMoveX(3.455f, 4).OnComplete(() =>
                        {
                            gameObject.GetComponent<AudioSource>().Stop();
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            gameObject.transform.GetChild(3).gameObject.SetActive(true);
                            gameObject.transform.GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                            changingSortingOrder(true, 10, 0);
                            gameObject.transform.GetChild(5).gameObject.SetActive(true);
                            wherefrom = 1;

                            forTimer = true;
                            canTapped = true;
                        });
                    }
                });
            });
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Both tap checks below run on the same click. Which one takes effect depends on whether
        // the world point falls in child 1's collider (checkout) or child 3's collider (go to the
        // desk).
        if (Input.GetMouseButtonDown(0))
        {
            var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint keeps the camera's z. Setting z to 0 puts the point in the
            // colliders' plane, so Bounds.Contains tests only x and y.
            mousePos.z = 0;
            // canTapped is set only when the guest sits on a sofa or waits in the room for
            // checkout. CanTap is a global gate held in GameManager.
            if (canTapped == true && GameManager.Instance.CanTap == true)
            {
                // isOncounter lets only one guest check out at a time. It stays set until this
                // guest has walked back down to the counter.
                if(!GameManager.Instance.isOncounter)
                {
                    // Child 1's collider is enabled only in takeCustomerOut, so this branch is the
                    // checkout tap for a guest who is waiting at the room door.
                    if (gameObject.transform.GetChild(1).gameObject.GetComponent<BoxCollider2D>().bounds.Contains(mousePos))
                    {
                        GameManager.Instance.isOncounter = true;
                        // Makes child 6 fully transparent. takeCustomerOut turned it white when
                        // the guest came out.
                        gameObject.transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        if (GameManager.Instance.IsTutorial)
                        {
                            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        }
                        GameObject.Find("GamePlayBtn").GetComponent<AudioSource>().Play();
                        canTapped = false;
                        gameObject.transform.GetChild(1).gameObject.SetActive(false);
                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                        gameObject.GetComponent<AudioSource>().Play();
                        // Unlinks the guest from the room's doorTapping and marks the room free.
                        // The room field is then cleared, so later code in this class must not
                        // touch room on this guest.
                        room.GetComponent<doorTapping>().character = null;
                        room.GetComponent<doorTapping>().canTapped = false;
                        room.GetComponent<doorTapping>().isOccupied = false;
                        room = null;
                        // Lets other code hand out a room again. The desk tap further down needs
                        // this flag to be true.
                        GameManager.Instance.isRoomAvailble = true;
                        // Walks along the room corridor to the stairs at x 3.65. The branch that
                        // follows picks the floor the guest came from.
                        gameObject.transform.DOMoveX(3.65f, 7).SetEase(Ease.Linear).OnComplete(() =>
                        {
                           // Rooms 0–2 drop from the corridor to y 0.308, and rooms 3–5 drop to y
                           // 1.592. After that both routes are the same: to x 4.305, down to y
                           // -0.96, then to y -1.38, and left to the counter at x 0.35.
                           if( roomNumber ==0 || roomNumber ==1 || roomNumber ==2)
                            {
                                // Clears the room number as soon as the guest leaves the corridor.
                                // The desk-timeout branch of sendingCustomerBack tests this value
                                // and will then skip releasing a room.
                                roomNumber = -1;
                                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                gameObject.transform.GetChild(2).gameObject.SetActive(true);
                               
                                gameObject.transform.DOScale(new Vector3(0.3f, 0.3f, 1), 2).SetEase(Ease.Linear);
                                gameObject.transform.DOMoveY(0.308f, 2).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    gameObject.transform.GetChild(2).gameObject.SetActive(false);
                                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                    gameObject.transform.DOMoveX(4.305f, 2).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                        gameObject.transform.GetChild(1).gameObject.SetActive(true);
                                        // Grows the guest from 0.3 to 0.4 and then to 0.8 on the
                                        // way down, so the guest looks closer on the lower floor.
                                        gameObject.transform.DOScale(new Vector3(0.4f, 0.4f, 1), 4).SetEase(Ease.Linear);
                                        gameObject.transform.DOMoveY(-0.96f, 4).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            gameObject.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 2).SetEase(Ease.Linear);
                                        gameObject.transform.DOMoveY(-1.38f, 2).SetEase(Ease.Linear).OnComplete(()=>
                                            {
                                            // Turns the guest to face left for the walk to the
                                            // counter.
                                            gameObject.transform.localScale = new Vector3(-0.8f, 0.8f, 1);
                                                gameObject.transform.GetChild(1).gameObject.SetActive(false);
                                                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                            GameManager.Instance.isOncounter = false;
                                            gameObject.transform.DOMoveX(0.35f, 4).SetEase(Ease.Linear).OnComplete(()=>
                                                {
                                                    gameObject.GetComponent<AudioSource>().Stop();
                                                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                                    gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                                    gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                                        // Marks the guest as being at the counter after
                                                        // checkout, so the delayed sendingCustomerBack takes
                                                        // the happy exit.
                                                        wherefrom = 3;
                                                        // Pays out coins based on properlySeverdDemand at
                                                        // the moment the guest reaches the counter.
                                                        GameObject.Find("GamePlay").GetComponent<GamePlay>().CoinsGeneration(properlySeverdDemand);
                                                        // Waits 2 seconds at the counter before walking out.
                                                        Invoke("sendingCustomerBack", 2);
                                            });
                                            });
                                        });
                                    });
                                });
                            }
                           else if (roomNumber == 3 || roomNumber == 4 || roomNumber == 5)
                            {
                                // Same as the rooms 0–2 route, but it starts from the upper floor
                                // at y 1.592. The descent to y -0.96 takes 6 seconds, and the
                                // counter walk takes 2 seconds instead of 4.
                                roomNumber = -1;
                                gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                gameObject.transform.GetChild(2).gameObject.SetActive(true);

                                gameObject.transform.DOScale(new Vector3(0.3f, 0.3f, 1), 2).SetEase(Ease.Linear);
                                gameObject.transform.DOMoveY(1.592f, 2).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    gameObject.transform.GetChild(2).gameObject.SetActive(false);
                                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                    gameObject.transform.DOMoveX(4.305f, 2).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                        gameObject.transform.GetChild(1).gameObject.SetActive(true);
                                        // The scale tween runs for 4 seconds while the move runs
                                        // for 6, so the guest reaches 0.4 scale before it reaches
                                        // y -0.96.
                                        gameObject.transform.DOScale(new Vector3(0.4f, 0.4f, 1), 4).SetEase(Ease.Linear);
                                        gameObject.transform.DOMoveY(-0.96f, 6).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            gameObject.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 2).SetEase(Ease.Linear);
                                            gameObject.transform.DOMoveY(-1.38f, 2).SetEase(Ease.Linear).OnComplete(() =>
                                            {
                                                gameObject.transform.localScale = new Vector3(-0.8f, 0.8f, 1);
                                                gameObject.transform.GetChild(1).gameObject.SetActive(false);
                                                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                                GameManager.Instance.isOncounter = false;
                                                gameObject.transform.DOMoveX(0.35f, 2).SetEase(Ease.Linear).OnComplete(() =>
                                                {
                                                    gameObject.GetComponent<AudioSource>().Stop();
                                                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                                    gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                                    gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                                    wherefrom = 3;
                                                    GameObject.Find("GamePlay").GetComponent<GamePlay>().CoinsGeneration(properlySeverdDemand);
                                                    Invoke("sendingCustomerBack", 2);
                                                });
                                            });
                                        });
                                    });
                                });
                            }
                        });
                    }
                }
               
                // Only one guest can be at the desk at a time, through forCustomers. A room must
                // also be available, so a guest is not called up when there is nowhere to send it.
                if (GameManager.Instance.forCustomers == true&&GameManager.Instance.isRoomAvailble==true)
                {
                    if (gameObject.transform.GetChild(3).gameObject.GetComponent<BoxCollider2D>().bounds.Contains(mousePos))
                    {
                        // Blocks every other seated guest from going to the desk until
                        // sendingCustomerBack clears the desk again.
                        GameManager.Instance.forCustomers = false;
                        GameObject.Find("GamePlayBtn").GetComponent<AudioSource>().Play();
                        gameObject.GetComponent<AudioSource>().Play();
                        if (GameManager.Instance.IsTutorial)
                        {
                            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        }
                        gameObject.transform.GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        // Multiplies the walking sprites' orders by 100 for the trip to the desk.
                        // towardsRoom, or the desk timeout, divides by 100 again.
                        changingSortingOrder(false, 100, 0);
                        forTimer = false;
                        gameObject.transform.GetChild(5).gameObject.SetActive(false);
                        // Resets the bar width to 0.31 and keeps its height, so the desk wait
                        // starts with full patience.
                        gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size =
                                new Vector2(0.31f, gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size.y);
                        canTapped = false;
                        // Frees this sofa slot in GamePlay so a new arrival can use it.
                        GameObject.Find("GamePlay").GetComponent<GamePlay>().sofa[sofaNumber] = false;//------------for reseting the sofa---------------
                        // The guest faces right from sofas 0–1 and left from sofas 2–3, because
                        // the desk at x 0.92 lies between the two pairs.
                        if (sofaNumber == 0|| sofaNumber==1)
                        {
                            gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                        }
                        if (sofaNumber == 2 || sofaNumber == 3)
                        {
                            gameObject.transform.localScale = new Vector3(-0.9f, 0.9f, 1);
                        }
                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        
                        gameObject.transform.GetChild(3).gameObject.SetActive(false);
                        // Walks to the desk column at x 0.92, then turns to the back view and
                        // moves down to y -1.38 while growing to 0.8.
                        gameObject.transform.DOMoveX(0.92f, 2).SetEase(Ease.Linear).OnComplete(()=>
                        {
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            gameObject.transform.GetChild(2).gameObject.SetActive(true);
                            gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                            gameObject.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 2).SetEase(Ease.Linear);
                            // Child 2's sorting is multiplied by 10 for the step down and divided
                            // again on arrival, so the back view draws in front only during that
                            // move.
                            gameObject.transform.DOMoveY(-1.38f, 2).SetEase(Ease.Linear).OnStart(()=>
                            {
                                changingSortingOrder(false, 10, 2);
                            }).OnComplete(()=>
                            {
                                changingSortingOrder(true, 10, 2);
                                gameObject.GetComponent<AudioSource>().Stop();
                                gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                // During the tutorial the Indicator points at the key grid and the
                                // desk timer stays off. Otherwise the desk wait is timed.
                                if (GameManager.Instance.IsTutorial)
                                {
                                    GameObject.Find("Indicator").transform.position = new Vector3(1.45f, -1.16f, 0);
                                    GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = Color.white;
                                }
                                else
                                {
                                    forTimer = true;
                                }
                                // Marks the guest as waiting at the desk, so a timeout takes the
                                // desk exit, which also releases any room already linked.
                                wherefrom = 2;
                                // Raises the timer bar to local y 0.726 so it shows above the
                                // guest in the back view.
                                gameObject.transform.GetChild(5).transform.localPosition =
                                          new Vector3(gameObject.transform.GetChild(5).transform.localPosition.x, 0.726f, 0);
                                gameObject.transform.GetChild(5).gameObject.SetActive(true);
                                GameManager.Instance.CanTap = true;
                                // Passes this guest to the key grid, which will then assign a
                                // room.
                                GameObject.Find("keygride").GetComponent<keyAssiging>().CustomerOnDesk(gameObject);
                            });
                        });
                    }
                    
                }
            }
                     
        }

        // The bar loses 0.003 width per second whatever the frame rate. From the reset width of
        // 0.31 down to 0.01 that is 0.30 / 0.003 = 100 seconds.
        if(forTimer == true)
        {
            if(gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size.x>0.01f)
            {
                gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size =
                 new Vector2(gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size.x - (0.003f*Time.deltaTime), gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size.y);
            }
            else
            {
                forTimer = false;
                canTapped = false;
                gameObject.transform.GetChild(5).gameObject.SetActive(false);
                sendingCustomerBack();
            }
            
        }
    }

    /// <summary>
    /// Stops and hides the countdown and resets the bar to 0.31 width, ready for the next timed
    /// wait. It does not change wherefrom or canTapped.
    /// </summary>
    public void resetingtimer()
    {
        forTimer = false;
        gameObject.transform.GetChild(5).gameObject.SetActive(false);
        gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size =
                                    new Vector2(0.31f, gameObject.transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().size.y);
    }
    /// <summary>
    /// Goes through every child of child(childNumber).child(0) and multiplies (Behind false) or
    /// divides (Behind true) each SpriteMeshInstance's sortingOrder by val. The division is integer
    /// division, so the original values come back only when a divide follows a multiply by the same
    /// val on the same child. Every such child must have a SpriteMeshInstance component.
    /// </summary>
    void changingSortingOrder(bool Behind, int val, int childNumber)
    {
        if (Behind == false)
        {
            for (int i = 0; i < gameObject.transform.GetChild(childNumber).GetChild(0).childCount; i++)
            {
                gameObject.transform.GetChild(childNumber).GetChild(0).GetChild(i).gameObject.GetComponent<Anima2D.SpriteMeshInstance>().sortingOrder =
                              gameObject.transform.GetChild(childNumber).GetChild(0).GetChild(i).gameObject.GetComponent<Anima2D.SpriteMeshInstance>().sortingOrder * val;
            }

            
        }
        else
        {
            for (int i = 0; i < gameObject.transform.GetChild(childNumber).GetChild(0).childCount; i++)
            {
                gameObject.transform.GetChild(childNumber).GetChild(0).GetChild(i).gameObject.GetComponent<Anima2D.SpriteMeshInstance>().sortingOrder =
                             gameObject.transform.GetChild(childNumber).GetChild(0).GetChild(i).gameObject.GetComponent<Anima2D.SpriteMeshInstance>().sortingOrder / val;
            }
        }
    }
    /// <summary>
    /// Shows the sprite of the assigned room above the guest at full opacity. towardsRoom and the
    /// desk timeout hide it by setting alpha to 0.
    /// </summary>
    public void setRoomImage(Sprite roomImage)
    {
        gameObject.transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().sprite = roomImage;
        gameObject.transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }

    /// <summary>
    /// Walks the guest from the desk up the stairs and along a corridor to its room door, then
    /// calls openingDoor. roomNumber and room must already be set. A roomNumber outside 0–5 leaves
    /// the guest standing at y 0.308.
    /// </summary>
    public void towardsRoom()
    {
        // Reverses the ×100 that was applied to the walking sprites when the guest was tapped to
        // come to the desk.
        changingSortingOrder(true, 100, 0);
        gameObject.transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // The 1-second delay keeps the guest at the desk briefly before it walks off. The OnStart
        // callback switches to the walking sprites only when the movement actually begins.
        gameObject.transform.DOMoveX(3.991f, 3).SetDelay(1).SetEase(Ease.Linear).OnStart(()=>
        {
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
        }).OnComplete(() =>
        {
            gameObject.transform.GetChild(2).gameObject.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            gameObject.transform.DOScale(new Vector3(0.4f, 0.4f, 1), 3).SetEase(Ease.Linear);
            // The stairs have two legs. The first goes to y -0.96 and scale 0.4 in 3 seconds. The
            // second goes up to the first floor, y 0.308, and scale 0.3 in 6 seconds.
            gameObject.transform.DOMoveY(-0.96f, 3).SetEase(Ease.Linear).OnComplete(() =>
            {
                gameObject.transform.DOScale(new Vector3(0.3f, 0.3f, 1), 6).SetEase(Ease.Linear);
                gameObject.transform.DOMoveY(0.308f, 6).SetEase(Ease.Linear).OnComplete(()=>
                {
                    // On the first floor the guest walks to x 3.65 and steps to the landing at
                    // (3.434, 0.313). From there it walks left to its door: room 0 at x -1.58 in 7
                    // seconds, room 1 at -0.61 in 5 seconds, room 2 at 0.381 in 3 seconds.
                    if (roomNumber == 0 || roomNumber == 1 || roomNumber == 2)
                    {

                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        gameObject.transform.GetChild(2).gameObject.SetActive(false);
                        gameObject.transform.localScale = new Vector3(-0.3f, 0.3f, 1);
                        gameObject.transform.DOMoveX(3.650f, 2).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            gameObject.transform.GetChild(1).gameObject.SetActive(true);
                            gameObject.transform.GetChild(0).gameObject.SetActive(false);
                            
                            gameObject.transform.localScale = new Vector3(-0.3f, 0.3f, 1);
                            // The negative x scale is kept while the guest grows to 0.5, so it
                            // stays facing left on the landing.
                            gameObject.transform.DOScale(new Vector3(-0.5f, 0.5f, 1), 2).SetEase(Ease.Linear);
                            gameObject.transform.DOMove(new Vector3(3.434f, 0.313f, 0f), 3).SetEase(Ease.Linear).OnComplete(()=>
                            {
                                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                gameObject.transform.GetChild(1).gameObject.SetActive(false);
                                if (roomNumber == 0)
                                {
                                    gameObject.transform.DOMoveX(-1.58f, 7).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        // Opens the door when the guest reaches it. Child 2 is
                                        // shown with "backIdeal" until doorclosing hides it one
                                        // second later.
                                        openingDoor();
                                        gameObject.GetComponent<AudioSource>().Stop();
                                        gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                        gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                        gameObject.transform.GetChild(0).gameObject.SetActive(false);


                                    });
                                }
                                else if (roomNumber == 1)
                                {
                                    gameObject.transform.DOMoveX(-0.61f, 5).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        openingDoor();
                                        gameObject.GetComponent<AudioSource>().Stop();
                                        gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                        gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                        gameObject.transform.GetChild(0).gameObject.SetActive(false);


                                    });
                                }
                                else if (roomNumber == 2)
                                {
                                    gameObject.transform.DOMoveX(0.381f, 3).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        openingDoor();
                                        gameObject.GetComponent<AudioSource>().Stop();
                                        gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                        gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                        gameObject.transform.GetChild(0).gameObject.SetActive(false);

                                    });
                                }
                            });
                        });
                    }
                    
                    else if(roomNumber==3|| roomNumber==4|| roomNumber==5)
                    {
                        // Rooms 3–5 climb one more flight to y 1.592 in 6 seconds, land at
                        // (3.4496, 1.537), and use the same door x values and times as rooms 0–2.
                        gameObject.transform.DOMoveY(1.592f, 6).SetEase(Ease.Linear).OnComplete(() =>
                        {
                           
                                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                gameObject.transform.GetChild(2).gameObject.SetActive(false);
                                gameObject.transform.localScale = new Vector3(-0.3f, 0.3f, 1);
                                gameObject.transform.DOMoveX(3.65f, 2).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    gameObject.transform.GetChild(1).gameObject.SetActive(true);
                                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                                    gameObject.transform.localScale = new Vector3(-0.3f, 0.3f, 1);
                                    gameObject.transform.DOScale(new Vector3(-0.5f, 0.5f, 1), 2).SetEase(Ease.Linear);
                                    gameObject.transform.DOMove(new Vector3(3.4496f, 1.537f, 0f), 3).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                        gameObject.transform.GetChild(1).gameObject.SetActive(false);

                                        if(roomNumber==3)
                                        {
                                        gameObject.transform.DOMoveX(-1.58f, 7).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            openingDoor();
                                            gameObject.GetComponent<AudioSource>().Stop();
                                            gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                            gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                            gameObject.transform.GetChild(0).gameObject.SetActive(false);


                                        });
                                       }
                                       else if(roomNumber==4)
                                       {
                                        gameObject.transform.DOMoveX(-0.61f, 5).SetEase(Ease.Linear).OnComplete(() =>
                                        {
                                            openingDoor();
                                            gameObject.GetComponent<AudioSource>().Stop();
                                            gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                            gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                            gameObject.transform.GetChild(0).gameObject.SetActive(false);


                                        });
                                       }
                                       else if(roomNumber==5)
                                       {
                                           gameObject.transform.DOMoveX(0.381f, 3).SetEase(Ease.Linear).OnComplete(() =>
                                       {
                                           openingDoor();
                                           gameObject.GetComponent<AudioSource>().Stop();
                                           gameObject.transform.GetChild(2).gameObject.SetActive(true);
                                           gameObject.transform.GetChild(2).gameObject.GetComponent<Animator>().Play("backIdeal");
                                           gameObject.transform.GetChild(0).gameObject.SetActive(false);


                                       });
                                       }
                                   });
                                });
                        });
                    }
                });
            });
        });
    }

    /// <summary>
    /// Shows room child 0 and hides room child 1, then closes them again one second later through
    /// doorclosing. room must not be null here.
    /// </summary>
    public void openingDoor()
    {
        room.transform.GetChild(0).gameObject.SetActive(true);
        room.transform.GetChild(1).gameObject.SetActive(false);

        StartCoroutine(doorclosing());
    }
    /// <summary>
    /// After one second it shows room child 1 again and hides the guest's back view, so the guest
    /// disappears into the room. Then it rolls this guest's demand total and starts the first
    /// demand timer.
    /// </summary>
    IEnumerator doorclosing()
    {
        yield return new WaitForSeconds(1.0f);

        room.transform.GetChild(0).gameObject.SetActive(false);
        room.transform.GetChild(1).gameObject.SetActive(true);
        gameObject.transform.GetChild(2).gameObject.SetActive(false);
        // The integer Random.Range excludes its upper bound. With AverageTask 3, Demand is 0, 1 or
        // 2, which means 1, 2 or 3 demands.
        Demand = UnityEngine.Random.Range(0, GameManager.Instance.AverageTask);
        print(gameObject.transform.name+" "+Demand);
        StartCoroutine(generatingDemand());
    }  

    /// <summary>
    /// Each call waits 5 to 10 seconds and then either posts one more demand on room child 3 or,
    /// once Demand+1 demands have been posted, opens the door and calls the guest out. It only runs
    /// again when called again, since it has no loop.
    /// </summary>
    public IEnumerator generatingDemand()
    {
        print("jere");
        float t = UnityEngine.Random.Range(5.0f, 10.0f);
        yield return new WaitForSeconds(t);
        // generatedDemands starts at -1 and Demand is at least 0, so the first call always posts a
        // demand. For example, with Demand 1 two calls post demands (counts 0 and 1), and the
        // third call takes the else branch.
        if (Demand>generatedDemands)
        {

            generatedDemands = generatedDemands + 1;
            print("demands " + GameManager.Instance.generatingDemand);
            // Picks one of the first generatingDemand sprites in GamePlay.demands. That array must
            // hold at least that many entries.
            int demandNumber = UnityEngine.Random.Range(0, GameManager.Instance.generatingDemand);
            room.transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().sprite =
                                  GameObject.Find("GamePlay").GetComponent<GamePlay>().demands[demandNumber];
            room.transform.GetChild(3).gameObject.SetActive(true);
            room.transform.GetChild(3).gameObject.GetComponent<BoxCollider2D>().enabled = true;
            // Tells the demand's tap handler which demand index it shows, so it can check the
            // answer.
            room.transform.GetChild(3).gameObject.GetComponent<demandTapping>().settingDemand(demandNumber);
        }
        else
        {
            // Opens the door, then brings the guest out after a 1-second delay.
            room.transform.GetChild(0).gameObject.SetActive(true);
            room.transform.GetChild(1).gameObject.SetActive(false);
            Invoke("takeCustomerOut", 1);

        }
  
    }

    /// <summary>
    /// Shows the guest in front of its room with the front idle animation, closes the door, and
    /// enables child 1's collider and canTapped. Together these make the checkout branch in Update
    /// reachable.
    /// </summary>
    void takeCustomerOut()
    {

        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        // Makes child 6 fully opaque. The checkout tap fades it out again.
        gameObject.transform.GetChild(6).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
        gameObject.transform.GetChild(1).gameObject.GetComponent<Animator>().Play("frontIdeal");
        room.transform.GetChild(0).gameObject.SetActive(false);
        room.transform.GetChild(1).gameObject.SetActive(true);
        gameObject.transform.GetChild(1).gameObject.GetComponent<BoxCollider2D>().enabled = true;
     
        canTapped = true;
        if (GameManager.Instance.IsTutorial)
        {
            GameObject.Find("Indicator").transform.position = new Vector3(-1.58f, 0.06f, 0);
            GameObject.Find("Indicator").GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    /// <summary>
    /// Sends the guest away by the route that matches wherefrom. 1 means a timeout on the sofa and
    /// 2 a timeout at the desk, and both call afterCustomerwentUnhappy. 3 means checkout is done
    /// and calls afterCustomerwentHappy.
    /// </summary>
    void sendingCustomerBack()
    {
        print("here" + wherefrom);
        if (wherefrom == 1)
        {
            // Raises the walking child by 10 again before leaving. The divide at the stairs brings
            // it back, which keeps the pair balanced.
            changingSortingOrder(false, 10, 0);
            if (sofaNumber == 0 || sofaNumber == 1)
            {
                // Frees the sofa slot before sofaNumber is set to -1, because the index is needed
                // for the array.
                GameObject.Find("GamePlay").GetComponent<GamePlay>().sofa[sofaNumber] = false;
                sofaNumber = -1;

                gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                gameObject.transform.GetChild(3).gameObject.SetActive(false);
                gameObject.GetComponent<AudioSource>().Play();

                // Walks back to the stair column on its own side, x 0.45 for sofas 0–1 and x 1.36
                // for sofas 2–3, goes up to y -1.31, and then walks off-screen left to x -5.56.
                gameObject.transform.DOMoveX(0.45f, 2).OnComplete(()=>
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.transform.GetChild(2).gameObject.SetActive(true);
                    changingSortingOrder(true, 10, 0);
                    gameObject.transform.DOMoveY(-1.31f, 2).SetEase(Ease.Linear).OnComplete(()=>
                    {
                        gameObject.transform.GetChild(2).gameObject.SetActive(false);
                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        gameObject.transform.localScale = new Vector3(-0.9f, 0.9f, 1);
                        // The guest leaves on the far left at x -5.56. The unhappy result is
                        // reported only once the walk ends.
                        gameObject.transform.DOMoveX(-5.56f, 5).OnComplete(() =>
                        {
                            GameObject.Find("sad sound effect").GetComponent<AudioSource>().Play();
                            gameObject.GetComponent<AudioSource>().Stop();
                            GameObject.Find("GamePlay").GetComponent<GamePlay>().afterCustomerwentUnhappy();
                        });
                    });
                });
                
            }

            // Because sofaNumber is already -1 after the first branch, only one of the two sofa
            // branches can run for a call.
            if (sofaNumber == 2 || sofaNumber ==3)
            {
                GameObject.Find("GamePlay").GetComponent<GamePlay>().sofa[sofaNumber] = false;
                sofaNumber = -1;

                gameObject.transform.localScale = new Vector3(-0.9f, 0.9f, 1);
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                gameObject.transform.GetChild(3).gameObject.SetActive(false);
                gameObject.GetComponent<AudioSource>().Play();

                gameObject.transform.DOMoveX(1.36f, 2).OnComplete(() =>
                {
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.transform.GetChild(2).gameObject.SetActive(true);
                    changingSortingOrder(true, 10, 0);
                    gameObject.transform.DOMoveY(-1.31f, 2).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        gameObject.transform.GetChild(2).gameObject.SetActive(false);
                        gameObject.transform.GetChild(0).gameObject.SetActive(true);
                        gameObject.transform.localScale = new Vector3(-0.9f, 0.9f, 1);
                        gameObject.transform.DOMoveX(-5.56f, 5).OnComplete(() =>
                        {
                            GameObject.Find("sad sound effect").GetComponent<AudioSource>().Play();
                            gameObject.GetComponent<AudioSource>().Stop();
                            GameObject.Find("GamePlay").GetComponent<GamePlay>().afterCustomerwentUnhappy();
                        });
                    });
                });
            }

        }
        else if(wherefrom==2)
        {
            // Reverses the ×100 applied when the guest was tapped to the desk, since towardsRoom,
            // which normally divides it, will not run for this guest.
            changingSortingOrder(true, 100, 0);
            // The key grid stops serving this guest. One who was given a key also gives up the room.
            GameObject.Find("keygride").GetComponent<keyAssiging>().CustomerLeaving();
            // A key may already have linked a room while the guest waited. That room is unlinked
            // and its image hidden so it can be reused.
            if (roomNumber != -1)
            {
                room.GetComponent<doorTapping>().character = null;
                room.GetComponent<doorTapping>().canTapped = false;
                gameObject.transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                roomNumber = -1;
                room = null;
            }
            // Opens the desk for the next seated guest.
            GameManager.Instance.forCustomers = true;
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.localScale = new Vector3(-0.9f,  0.9f, 1);
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.transform.DOMoveX(-5.56f, 5).OnComplete(()=>
            {
                gameObject.GetComponent<AudioSource>().Stop();
                GameObject.Find("GamePlay").GetComponent<GamePlay>().afterCustomerwentUnhappy();
            });
        }
        else if(wherefrom==3)
        {
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.transform.DOMoveX(-5.56f, 5).OnComplete(() =>
            {
                GameObject.Find("CustomerDone").GetComponent<AudioSource>().Play();
                // Reports a satisfied guest only after the exit walk is finished.
                GameObject.Find("GamePlay").GetComponent<GamePlay>().afterCustomerwentHappy();
                gameObject.GetComponent<AudioSource>().Stop();
            });
        }
    }
}
