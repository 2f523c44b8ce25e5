/*
 * Runs one room-escape level as a chain of 22 stages, selected by GamePlay.current, where each
 * stage has one layer object, one hint message and one title at the same index. Start links the
 * layers into Layer_array, fills the text arrays and shows stage 0. SetSprite hides every layer,
 * then shows and sets up the one for the current stage. Update handles two puzzles: assembling the
 * hammer at stage 10 and the chest code at stage 14, whose box coroutine changes the stage and
 * calls SetSprite. Update also rewrites the hint and title every frame, and reaching stage 19
 * starts Level_clear, which saves progress and leaves the scene.
 */
using System.Collections;
using UnityEngine;
using ChartboostSDK;

public class Main : MonoBehaviour {
    private GameObject Arrow;
    public GameObject Layer1;
    public GameObject Layer2;
    public GameObject Layer2_1;
    public GameObject Layer3;
    public GameObject Layer4;
    public GameObject Layer4_1;
    public GameObject Layer5;
    public GameObject Layer6;
    public GameObject Layer7;
    public GameObject Layer7_1;
    public GameObject Layer8;
    public GameObject Layer9;
    public GameObject Layer10;
    public GameObject Layer10_1;
    public GameObject Layer11_0;
    public GameObject Layer11;
    public GameObject Layer12;
    public GameObject Layer13;
    public GameObject Layer13_1;
    public GameObject Layer14;
    public GameObject Layer14_1;
    public GameObject Layer15;
    public GameObject Box;
    public GameObject Circle1;
    public GameObject Circle2;
    public GameObject Title;
    public GameObject Text;
    public GameObject Skull_bg;
    /// <summary>
    /// Indexed by stage number and filled in Assignment, so stage 20 maps to Layer11_0 and stage 21
    /// to Layer15.
    /// </summary>
    private GameObject[] Layer_array;
    public GameObject Key;
    /// <summary>
    /// The four digit boxes of the chest lock, created at stage 14 and destroyed on entering stage
    /// 15 or 21.
    /// </summary>
    private GameObject[] box_array = new GameObject[4];
    public GameObject Hammer_mouth;
    public GameObject Handle;
    public GameObject goldkey;
    /// <summary>
    /// Scene copies of the prefabs above, made by SetSprite at stages 4, 8 and 16 and destroyed at
    /// later stages.
    /// </summary>
    private GameObject Hammer_mouth_1;
    private GameObject Handle_1;
    private GameObject goldkey_1;

    private GameObject key_1;
    private GameObject key_2;
    private GameObject key_3;

    public static float start_time;
    private GameObject[] circle_array;

    private Sprite Dual_key;
    private Sprite Hammer;
    private Sprite Circle_sprite;

    private int min;
    /// <summary>
    /// Set once the hammer is assembled so the stage 10 block in Update runs only once per Start.
    /// </summary>
    public bool once;

    CBLocation location = CBLocation.LevelComplete;
   

    private string[] messages;
    private string[] Titles;

    /// <summary>
    /// Seconds since Start, summed from Time.deltaTime each frame and passed on by Level_clear.
    /// </summary>
    float levelTime;
    void Start() {
        try {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            Arrow = GameObject.Find("Arrow");
            Hammer = Resources.Load<Sprite>("Level1/Hammer");
            Circle_sprite = Resources.Load<Sprite>("Circle");
            circle_array = new GameObject[3];
            circle_array[0] = Circle1;
            circle_array[1] = Circle2;
            // Assignment must run before Disable_All_Sprite, which walks Layer_array, and
            // message_box must run before the first Update, which indexes messages and Titles.
            Assignment();

            message_box();
            // GamePlay.current is static, so it is reset here rather than carried over from an
            // earlier run of the scene.
            GamePlay.current = 0;
            once = false;

            Disable_All_Sprite();
            Layer1.SetActive(true);

            GameObject.Find("Sound_bg").GetComponent<AudioSource>().mute = false;
            levelTime =0 ;
        }
        catch (System.Exception ex) {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }

    void Update() {
        try {
            levelTime += Time.deltaTime; 
            // Both circles must report hover at stage 10; the handle copy is then destroyed and
            // the head copy shows the full hammer sprite.
            if (Circle1.GetComponent<Circle1>().hover && Circle2.GetComponent<Circle1>().hover && !once && GamePlay.current == 10) {
                Destroy(Handle_1);
                Hammer_mouth_1.GetComponent<SpriteRenderer>().sprite = Hammer;
                once = true;
                Circle1.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
                Circle2.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
                Circle1.GetComponent<Circle1>().hover = false;
                Circle2.GetComponent<Circle1>().hover = false;
                // Replaces the stage 10 hint in place, so later visits to stage 10 show it until
                // message_box runs again on the next Start.
                messages[10] = "Select the hammer \nand use it to \nbreak the pot!";

                Arrow.renderer.enabled = false;
            }


            // The hidden arrow is part of the condition; SetSprite hides it on entering stage 14.
            if (GamePlay.current == 14 && !Arrow.GetComponent<SpriteRenderer>().enabled) {
                int[] _number = new int[4];
                bool[] _rotate = new bool[4];
                for (int i = 0; i < 4; i++) {
                    _number[i] = box_array[i].GetComponent<Rotate_number>().number;
                    // Stores the negation, so true means the box has stopped turning and a box
                    // still in motion blocks the check.
                    _rotate[i] = !box_array[i].GetComponent<Rotate_number>().rotate;
                }

                // Accepts only 1, 2, 6, 8 from left to right with all four boxes at rest; since
                // this is tested every frame, the stage changes as soon as the last box stops.
                if (_number[0] == 1 && _number[1] == 2 && _number[2] == 6 && _number[3] == 8
                && _rotate[0] && _rotate[1] && _rotate[2] && _rotate[3]) {
                    StartCoroutine(box());
                }
            }



            if (GamePlay.current == 2 || GamePlay.current == 12) {
                // Stages 2 and 12 get the smaller title size 35; every other stage uses 40.
                Title.GetComponent<TextMesh>().fontSize = 35;
            }
            else {
                Title.GetComponent<TextMesh>().fontSize = 40;
            }

            // messages and Titles are indexed by GamePlay.current, so any stage number outside 0 to
            // 21 throws here and reaches the catch below.
            Text.GetComponent<TextMesh>().text = messages[GamePlay.current];
            Title.GetComponent<TextMesh>().text = Titles[GamePlay.current];
        }
        catch (System.Exception ex) {
            ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
        }
    }

    public void SetSprite() {
        // Hiding every layer first leaves only the current stage's layer visible after the
        // branches below.
        Disable_All_Sprite();

        // The rotation is cleared on each call, so only stages 0, 10 and 17 end with a turned
        // arrow.
        Arrow.transform.rotation = Quaternion.Euler(Vector3.zero);

        if (GamePlay.current == 0)
        {
            Layer1.SetActive(true);
            Arrow_Script.x = 3.120f;
            Arrow_Script.y = 0.54f;
            Arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
        }
        if (GamePlay.current == 1)
        {
            Layer2.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (GamePlay.current == 2)
        {
            Layer2_1.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = true;
            Arrow_Script.x = -0.87f;
            Arrow_Script.y = 1.83f;
        }
        else if (GamePlay.current == 3)
        {
            Layer3.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (GamePlay.current == 4)
        {
            Layer4.SetActive(true);
            // Each visit to stage 4 makes a new hammer head copy; stages 10 and 11 read and
            // destroy it.
            Hammer_mouth_1 = Instantiate(Hammer_mouth, new Vector3(0.94f, -0.12f, 0), Quaternion.identity) as GameObject;
            Hammer_mouth_1.AddComponent<SelectObjects>();
            Hammer_mouth_1.GetComponent<SelectObjects>().SelectAnimation();
        }
        else if (GamePlay.current == 5)
        {
            Layer4_1.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = true;
            Arrow_Script.x = 2.70f;
            Arrow_Script.y = -0.3f;
        }
        else if (GamePlay.current == 6)
        {
            try {
                Layer5.SetActive(true);
                Arrow.GetComponent<SpriteRenderer>().enabled = false;
            }
            catch (System.Exception ex) {
                ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
            }
        }
        else if (GamePlay.current == 7)
        {
            Layer6.SetActive(true);
        }
        else if (GamePlay.current == 8)
        {
            Layer7.SetActive(true);
            Handle_1 = Instantiate(Handle, new Vector3(-2, 0.3f, 0), Quaternion.identity) as GameObject;
            Handle_1.AddComponent<SelectObjects>();
            Handle_1.GetComponent<SelectObjects>().SelectAnimation();
        }
        else if (GamePlay.current == 9)
        {
            Layer7_1.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = true;
            Arrow_Script.x = -0.3f;
            Arrow_Script.y = 2.26f;
        }
        else if (GamePlay.current == 10)
        {
            Layer8.SetActive(true);
            // Hammer_mouth_1 is read here, so stage 4 must have run earlier in this scene; after
            // assembly the arrow setup is skipped.
            if (Hammer_mouth_1.GetComponent<SpriteRenderer>().sprite != Hammer) {
                Arrow.GetComponent<SpriteRenderer>().enabled = true;
                Arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                Arrow_Script.x = -1.805126f;
                Arrow_Script.y = 2.141254f;
            }
        }
        else if (GamePlay.current == 11)
        {
            Layer9.SetActive(true);
            if (Hammer_mouth_1 != null) {
                Destroy(Hammer_mouth_1);
            }
            Circle1.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
            Circle1.GetComponent<Circle1>().hover = false;
            Arrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (GamePlay.current == 12)
        {
            Layer10.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (GamePlay.current == 13)
        {
            Layer10_1.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = true;
            Arrow_Script.x = 0.17f;
            Arrow_Script.y = -1f;
        }
        else if (GamePlay.current == 14)
        {
            Layer11.SetActive(true);
            for (int i = 0; i < 4; i++) {
                if (box_array[i] == null) {
                    // Boxes are spaced 1.55 apart from -2.1, giving x of -2.1, -0.55, 1.0 and
                    // 2.55; existing boxes are kept, so their digits survive revisits.
                    box_array[i] = Instantiate(Box, new Vector3(i * 1.55f - 2.1f, 0.13f, 2.07f), new Quaternion(0, 180, 0, 0)) as GameObject;
                }
            }
            Arrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (GamePlay.current == 15)
        {
            for (int i = 0; i < 4; i++) {
                if (box_array[i] != null) {
                    Destroy(box_array[i]);
                }
            }
            Layer12.SetActive(true);
            
            // The skull0 preference makes the skull effect play only the first time this stage is
            // reached, across sessions.
            if(PlayerPrefs.GetInt("skull0")!=1)
            {
                PlayerPrefs.SetInt("skull0",1);
                Skull_bg.GetComponent<Skull_Script>().Skull_effect();    
            }
        }
        else if (GamePlay.current == 16)
        {
            Layer13.SetActive(true);
            goldkey_1 = Instantiate(goldkey, new Vector3(-0.2f, -0.5f, 0), Quaternion.identity) as GameObject;
            goldkey_1.AddComponent<SelectObjects>();
            goldkey_1.GetComponent<SelectObjects>().SelectAnimation();
        }
        else if (GamePlay.current == 17)
        {
            Layer13_1.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = true;
            Arrow_Script.x = 3.120f;
            Arrow_Script.y = 0.54f;
            Arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
        }
        else if (GamePlay.current == 18)
        {
            Layer14.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (GamePlay.current == 19)
        {
            if (goldkey_1 != null) {
                Destroy(goldkey_1);
            }
            Circle1.GetComponent<SpriteRenderer>().sprite = Circle_sprite;
            Layer14_1.SetActive(true);
            // Level_clear runs as a coroutine so this stage's layer stays visible during its two
            // second wait.
            StartCoroutine(Level_clear());
        }
        else if (GamePlay.current == 20) {
            Layer11_0.SetActive(true);
            Arrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        else if (GamePlay.current == 21) {
            for (int i = 0; i < 4; i++) {
                if (box_array[i] != null) {
                    Destroy(box_array[i]);
                }
            }
            Layer15.SetActive(true);

        }
    }
    /// <summary>
    /// Puts in min the index of the first circle with no children; if none qualifies, min keeps its
    /// previous value.
    /// </summary>
    void Circle_Sorting() {
        for (int i = 0; i < circle_array.Length; i++) {
            if (circle_array[i] != null && circle_array[i].transform.childCount == 0) {
                min = i;
                break;
            }
        }
    }

    private void message_box() {
        // One entry per stage, 22 in all, matching Layer_array; Update indexes both with
        // GamePlay.current.
        messages = new string[22];
        Titles = new string[22];
        messages[0] = "Let's get started... \nTap this door to \nopen.";
        messages[1] = "The door is locked,\nyou see? Go back \nand find its key.";
        messages[2] = "Hmmm.. What's \non this clock?";
        messages[3] = "This hammer head \nlooks useful. \nTake it...";
        messages[4] = "Now go back...";
        messages[5] = "Let's find another \npart of the \nhammer.";
        messages[6] = "Tap on the pillow...";
        messages[7] = "Here it is... \nPick it up!";
        messages[8] = "We'll use it to \nbreak something... \nGo back.";
        messages[9] = "Look on this shelf...";
        messages[10] = "Let's use this \nhammer. Combine \nits parts.";
        messages[11] = "A piece of paper? \nThis should be \ninteresting...";
        messages[12] = "A code? What would \nit open? Maybe \na chest?";
        messages[13] = "Look into the chest";
        messages[14] = "Enter the code to \nopen the chest. You \nremember it, right? \n it's 2379.";
        messages[15] = "The Key! Take that \ntoo!";
        messages[16] = "You have the key \nboy. Go and find all \nother pieces of the \nskull now.";
        messages[17] = "Tap the door. Sadly, \nI cannot join you. \nYou're on your own.";
        messages[18] = "Take the key and \nunlock the door.";
        messages[19] = "Find all the pieces \nof the skull. The \nskull is the \nkey!";
        messages[20] = "Look closer...";
        messages[21] = "First piece of my \nskull... Take it!";

        Titles[0] = "Hello,";
        Titles[1] = "Oops!!";
        Titles[2] = "Tap the clock,";
        Titles[3] = "Nice,";
        Titles[4] = "";
        Titles[5] = "Tap on bed,";
        Titles[6] = "Good,";
        Titles[7] = "Now,";
        Titles[8] = "Nice,";
        Titles[9] = "Good,";
        Titles[10] = "Cool !!";
        Titles[11] = "Good,";
        Titles[12] = "Almost there,";
        Titles[13] = "Nice";
        Titles[14] = "Confused??";
        Titles[15] = "Great,";
        Titles[16] = "Nice,";
        Titles[17] = "Now,";
        Titles[18] = "Nice job,!!";
        Titles[19] = "Bravo!!";
        Titles[20] = "Exam Time";
        Titles[21] = "";
    }

    void Disable_All_Sprite() {
        for (int i = 0; i < Layer_array.Length; i++) {
            if (Layer_array[i] != null) {
                Layer_array[i].SetActive(false);
            }
        }
    }

    private void Assignment() {
        // Looks the circles up by name in the scene, replacing any inspector values for Circle1
        // and Circle2.
        Circle1 = GameObject.Find("Circle1");
        Circle2 = GameObject.Find("Circle2");
        circle_array = new GameObject[2];
        circle_array[0] = Circle1;
        circle_array[1] = Circle2;


        Layer_array = new GameObject[22];
        Layer_array[0] = Layer1;
        Layer_array[1] = Layer2;
        Layer_array[2] = Layer2_1;
        Layer_array[3] = Layer3;
        Layer_array[4] = Layer4;
        Layer_array[5] = Layer4_1;
        Layer_array[6] = Layer5;
        Layer_array[7] = Layer6;
        Layer_array[8] = Layer7;
        Layer_array[9] = Layer7_1;
        Layer_array[10] = Layer8;
        Layer_array[11] = Layer9;
        Layer_array[12] = Layer10;
        Layer_array[13] = Layer10_1;
        Layer_array[14] = Layer11;
        Layer_array[15] = Layer12;
        Layer_array[16] = Layer13;
        Layer_array[17] = Layer13_1;
        Layer_array[18] = Layer14;
        Layer_array[19] = Layer14_1;
        Layer_array[20] = Layer11_0;
        Layer_array[21] = Layer15;
    }

    /// <summary>
    /// Waits one frame, then goes to stage 21 if skull0 is not yet 1 and to stage 15 otherwise.
    /// </summary>
    private IEnumerator box() {
        yield return 0;
        if (PlayerPrefs.GetInt("skull0")!=1) {
            GamePlay.current = 21;
        }
        else {
            GamePlay.current = 15;
        }
        SetSprite();
    }

    private IEnumerator Level_clear() {
        // Reports the level time and a clear event through GA.API.Design.NewEvent before the wait.
        GA.API.Design.NewEvent("Level_1_Time",levelTime);
        GA.API.Design.NewEvent("Level_1_Clear");
        Debug.Log("Check Level 1 clear");   
        yield return new WaitForSeconds(2f);
        
        PlayerPrefs.SetInt("curr_level",2);
        Home.level_clear = true;
        Home.curr_level = 2;
        // max_level is raised only from exactly 1, so a higher saved value is left unchanged.
        if (PlayerPrefs.GetInt("max_level")== 1) {
            PlayerPrefs.SetInt("max_level", 2);
        }
        
        // Shows a cached Chartboost interstitial if one is ready; otherwise it requests one for a
        // later call.
        if (Chartboost.hasInterstitial(location)) {
            Chartboost.showInterstitial(location);   
        }else{
            Chartboost.cacheInterstitial(location);
        }
        

        Application.LoadLevel("Level_Screen");
    }
}
