/*
 * Holds game-wide state in one lazily created plain C# object that scene scripts read and write
 * through GameManager.Instance. The door, demand, desk and service scripts coordinate through its
 * fields. demandTapped carries the number of the demand the player picked, and doorOfDemand the
 * door it belongs to. CanTap gates desk taps while an unlock panel is open, and isRoomAvailble
 * drops to false when the desk hands out the last free room. Because it is a static object and not
 * a MonoBehaviour, it is not tied to any scene object's lifetime.
 */
using UnityEngine;

public class GameManager
{
    #region  IGNORE
    public string link;
    public string boolyesno;
    public Texture2D texture;

    public int i_TruckNo = 1;
    public int i_TruckColorNo = 3;

    public int i_SelectedCar = 1;
    public int i_SelectedColor = 1;
    public int i_SelectedTyre = 1;
    public bool b_FirstTimeGame = false;
    public bool b_IsFirstTime = false;

    public Vector3 v_LastPosition = Vector3.zero;
    public Vector3 v_CurrentPosition = Vector3.zero;

    public bool b_ratingDialogShown = false;

    // For maintenance
    public bool b_OneDirtDone;
    public bool b_TwoDirtDone;
    public bool b_ThreeDirtDone;
    public bool b_FourDirtDone;
    public bool b_FiveDirtDone;
    public bool b_SixDirtDone;
    public bool b_DirstCompleted;

    //Tyre
    public bool b_SecondTyreDone;
    public bool b_ThirdTyreDone;
    public bool b_FirstTyreDone;
    public bool b_AllTyreDone;

    //Soap
    public bool b_SoapFirstPos;
    public bool b_SoapCompleted;
    public bool b_SoapUpdateStopper;

    //Wash
    public bool b_WaterShowerDone;
    public bool b_WaterShowerFirst;
    public bool b_WaterCompleted;

    //Towel
    public bool b_TowelDone;
    public bool b_TowelCompleted;

    //shining
    public bool b_ShinerDone;
    public bool b_ShinerCompleted;

    //Crack
    public bool b_CrackFirstDone;
    public bool b_CrackSecondDone;
    public bool b_AllCrackDone;

    public float f_StickerX;
    public float f_StickerY;
    public float f_SmileyX;
    public float f_SmileyY;
    public float f_AddonX;
    public float f_AddonY;

    public bool b_ExitDialogEnable = false;
    public bool b_BtnEnabled = false;
    public int i_SelectedSticker;
    public int i_SelectedAddon;
    public int i_SelectedLight;
    public int i_SelectedSmiley;
    public int i_SelectedBg;
    public string s_DialogObjectName = string.Empty;
    public float f_SoapDummyValue = 0;
    public float f_ShowerDummyValue = 0;
    #endregion



    #region GameState
    public int CashPerCustomer;
    public int CashPerActivity;
    public bool IsTutorial = false;
    public string IsUnlocking;
    /// <summary>
    /// Set to false while a locked door's unlock panel is shown, and back to true when the panel
    /// closes or a room is taken. keyAssiging ignores desk taps while it is false.
    /// </summary>
    public bool CanTap = true;
    public bool forCustomers = true;

    public int levelNumber =1;
    public int NumberOfCustomers = 5;
    public int customerTobeServed = 2;
    public int TimeInLevel = 240;
    public int AverageTask = 2;
    public int CustomerGeneratedInScene;

    /// <summary>
    /// keyAssiging sets this to false when it assigns the only remaining free room.
    /// </summary>
    public bool isRoomAvailble = true;
    /// <summary>
    /// A value of -1 means no demand is selected. demandTapping stores its demandNumber here, and
    /// serviceTapped resets it to -1 after any tap on a worker.
    /// </summary>
    public int demandTapped = -1;
    /// <summary>
    /// doorTapping.Start adds one for each chef, sweeper or laundry door that is already unlocked.
    /// </summary>
    public int generatingDemand = 0;
    public GameObject doorOfDemand;


    public int HappyCounter = 0;
    public int UnhappyCounter = 0;
    public int servedCounter = 0;
    public bool isOncounter = false;


    #endregion
    private static GameManager instance = null;

    /// <summary>
    /// The private constructor makes Instance the only way to obtain the object.
    /// </summary>
    private GameManager()
    {

    }

    /// <summary>
    /// Creates the object on first read, so the first caller sees the field defaults above.
    /// </summary>
    public static GameManager Instance
    {

        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
