/*
 * Keeps one save-data object alive across scenes: the first instance survives scene loads and
 * loads saved progress, and later copies destroy themselves. Save writes the level, charges,
 * watched-video flags, ten scores and camera speed as JSON to a file under persistentDataPath.
 * Load reads it back, passes the camera speed to a CameraPan and rebuilds GUIScript's list of
 * unlocked towers from paired scores. cycleScene and ResetAll save and then reload, so the scene's
 * objects pick up the current values.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour {

    //info we wanna save
    public List<float> scores;
    public int level;
    public int charges;
    private GUIScript gui;
    public bool vidTwoWatched;
    public bool vidThreeWatched;
    public bool vidFourWatched;
    public bool vidFiveWatched;
    public bool vidSixWatched;
    public int CamSpeed;

    //the object that will be saving and loading
    public static GameController control;
    // Use this for initialization
    void Awake() {
        // The static control field makes this a singleton; scores is created before Load, which
        // fills it.
        if (control == null)
        {
            scores = new List<float>();
            DontDestroyOnLoad(this.gameObject);
            control = this;
            Load();
        }
        else if (control != this)
        {
            // A copy that arrives with a new scene is discarded, so the existing instance's data
            // wins.
            Destroy(this.gameObject);
        }
    }
    public void Save() {
        //Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
        string path = Application.persistentDataPath + "/playerInfo.dat";
        PlayerData data = new PlayerData();
        data.level = level;
        data.charges = charges;
        data.watchedVidTwo = vidTwoWatched;
        data.watchedVidThree = vidThreeWatched;
        data.watchedVidFour = vidFourWatched;
        data.watchedVidFive = vidFiveWatched;
        data.watchedVidSix = vidSixWatched;
        // Needs at least ten scores, which Load guarantees by adding them.
        data.scoreOne = scores[0];
        data.scoreTwo = scores[1];
        data.scoreThree = scores[2];
        data.scoreFour = scores[3];
        data.scoreFive = scores[4];
        data.scoreSix = scores[5];
        data.scoreSeven = scores[6];
        data.scoreEight = scores[7];
        data.scoreNine = scores[8];
        data.scoreTen = scores[9];
        data.camSpeed = CamSpeed;
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    // reads the saved data, or null if it cannot be read
    PlayerData ReadPlayerData(string path)
    {
        try
        {
            // JsonUtility raises ArgumentException on malformed JSON, which is treated as having
            // no save; other errors, such as file access failures, are not caught.
            return JsonUtility.FromJson<PlayerData>(File.ReadAllText(path));
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    //load
    public void Load() {
       
        if (FindObjectOfType<GUIScript>() != null)
        {
            gui = FindObjectOfType<GUIScript>();
        }

        // Each call appends ten zeros, so after repeated loads the list is longer than ten; only
        // indices 0 to 9 are ever read or written.
        for (int i = 0; i < 10; i++)
        {
            scores.Add(0.00f);
        }

        string path = Application.persistentDataPath + "/playerInfo.dat";
        // A missing or unreadable file leads to the defaults in the else branch.
        PlayerData data = File.Exists(path) ? ReadPlayerData(path) : null;
        if (data != null) {  
            level = data.level;
            charges = data.charges;
            vidTwoWatched = data.watchedVidTwo;
            vidThreeWatched = data.watchedVidThree;
            vidFourWatched = data.watchedVidFour;
            vidFiveWatched = data.watchedVidFive;
            vidSixWatched = data.watchedVidSix;
            scores[0] = data.scoreOne;
            scores[1] = data.scoreTwo;
            scores[2] = data.scoreThree;
            scores[3] = data.scoreFour;
            scores[4] = data.scoreFive;
            scores[5] = data.scoreSix;
            scores[6] = data.scoreSeven;
            scores[7] = data.scoreEight;
            scores[8] = data.scoreNine;
            scores[9] = data.scoreTen;
            CamSpeed = data.camSpeed;

            if (FindObjectOfType<CameraPan>() != null)
            {
                CameraPan cam = FindObjectOfType<CameraPan>();
                cam.speed = CamSpeed;
            }

            // Tower unlocks are rebuilt only when a GUIScript was found in the current scene.
            if (gui != null)
            {
                // UNLOCK TOWERS  
				gui.UnlockedTowers.Clear();
                // The first tower is always unlocked. Each later tower unlocks when the average of
                // its two level scores exceeds 75 or its video was watched: scores of 80 and 72
                // average 76 and unlock it, while 70 and 80 average exactly 75 and do not.
                gui.UnlockedTowers.Add(true);   
                // second gun  
                bool unlock = ((scores[0] + scores[1]) * 0.5f) > 75 || vidTwoWatched;
                gui.UnlockedTowers.Add(unlock);                  
                // third gun   
                unlock = ((scores[2] + scores[3]) * 0.5f) > 75 || vidThreeWatched;
                gui.UnlockedTowers.Add(unlock);     
                // fourth gun  
                unlock = ((scores[4] + scores[5]) * 0.5f) > 75 || vidFourWatched;
                gui.UnlockedTowers.Add(unlock);
                //fifth gun
                unlock = ((scores[6] + scores[7]) * 0.5f) > 75 || vidFiveWatched;
                gui.UnlockedTowers.Add(unlock);
                //sixth gun
                unlock = ((scores[8] + scores[9]) * 0.5f) > 75 || vidSixWatched;
                gui.UnlockedTowers.Add(unlock);
            }
        }
        else {
            // Scores are left as they are, which on a first load means the zeros just added.
            level = 0;
            charges = 2;
            CamSpeed = 1;
            if (gui != null)
            {
                // UNLOCK TOWERS
                gui.UnlockedTowers.Clear();
                gui.UnlockedTowers.Add(true);   // first gun  
                for (int i = 0; i < 5; i++)
                {
                    gui.UnlockedTowers.Add(false);
                }
            }
            vidTwoWatched = false;
            vidThreeWatched = false;
            vidFourWatched = false;
            vidFiveWatched = false;
            vidSixWatched = false;
        }
    }
    public void cycleScene()
    {
        // Saving first means the following Load reads back the current values and applies them to
        // whatever GUIScript and CameraPan the current scene has.
        Save();
        Load();
    }
    public void cycleSpeed(Slider camSlider)
    {
        // The slider value is rounded to the nearest whole number because CamSpeed is an int.
        CamSpeed =Mathf.RoundToInt(camSlider.value);
    }
    /// <summary>
    /// Clears progress but keeps CamSpeed; saving and reloading then rebuilds the unlocks, which
    /// with zero scores and no watched videos leaves only the first tower open.
    /// </summary>
    public void ResetAll()
    {
        //reset charges
        level = 0;
        charges = 2;
        //reset all high scores
        for (int i = 0; i < 10; i++)
        {
            scores[i] = 0;
        }
        vidTwoWatched = false;
        vidThreeWatched = false;
        vidFourWatched = false;
        vidFiveWatched = false;
        vidSixWatched = false;
        Save();
        Load();
    }
}
