/*
 * Runs one play-through: Awake loads saved flags from an XML file in the user's Documents folder,
 * Start fades a black screen out and starts an idle count, and Update handles pause, the tutorial,
 * the countdown and the chosen ending string. UnlockAchiv records a Steam achievement named after
 * the ending when Steam is initialized, then fades to black. Once the screen is fully black,
 * Update reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System;
using TMPro;
using UnityEngine.SceneManagement;
using Steamworks;

public class GameManager : MonoBehaviour
{
    public Animator hourglasses;

    public GameObject tutor;
    public GameObject hours;
    public GameObject text;
    public GameObject cop;
    public GameObject UIPanel;
    public GameObject fix;
    public GameObject blackScreen;
    public GameObject pause;
    public GameObject stranger;

    private Image imgUI;
    private SpriteRenderer imgHours;
    private SpriteRenderer blSpr;

    /// <summary>
    /// Seconds since Start, raised by IdleTimer; reaching 420 sets the Stranger ending.
    /// </summary>
    public int idleTimer = 0;
    /// <summary>
    /// Countdown in seconds, lowered by DefaultTimer; at 0 the cop is destroyed unless it has
    /// opened the door.
    /// </summary>
    public int defaultTimer = 30;

    public string ending;

    public bool isStarted = false;
    public bool isPause;
    public bool isBook;

    private bool isTimeOver = false;
    private bool isGameOver = false;
    private bool isStranger = false;
    private bool isStartedGame = false;

    public bool saveBool = true;

    public bool loadBool;

    public string fileName = "SaveData";

    public string[] saveArray = new string[20];
    public string[] loadArray;

    private void Awake()
    {
        // Loading here fills saveArray before this object's Start or Update can save it back.
        LoadXML();
        blackScreen.SetActive(true);
    }

    private void Start()
    {
        blSpr = blackScreen.GetComponent<SpriteRenderer>();

        StartCoroutine(FadeBlackScreen(false));
        StartCoroutine(IdleTimer());

        imgUI = UIPanel.GetComponent<Image>();
        imgHours = hours.GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // isStranger limits this block to one run: the stranger halts and enters dialogue, then
        // progress is saved and the ending finished.
        if(ending == "Stranger" && !isStranger)
        {
            isStranger = true;
            stranger.GetComponent<StrangerWalk>().StopAllCoroutines();
            stranger.GetComponent<Animator>().Play("stop");
            stranger.GetComponent<StrangerWalk>().isDialogue = true;

            SaveXML();
            UnlockAchiv();
        }

        // Pausing sets timeScale to 0, which also freezes the WaitForSeconds waits in IdleTimer
        // and DefaultTimer.
        if(Input.GetKeyDown(KeyCode.Escape) && !isBook)
        {
            isPause = !isPause;

            if (isPause)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }

            pause.SetActive(isPause);
        }

        // The first frame the fading screen is at alpha 0.7 or below shows the tutorial and frees
        // movement, and this happens only once.
        if(blSpr.color.a <= 0.7f && !isStartedGame)
        {
            tutor.SetActive(true);
            FindObjectOfType<movementScript>().isStop = false;

            isStartedGame = true;
        }

        // isGameOver is set by UnlockAchiv, so this reload follows the final fade to black.
        if (blSpr.color.a >= 1 && isGameOver)
            {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        // 420 one-second ticks make seven minutes, and the Stranger block above acts on this on
        // the next frame; index 19 is the last of 20 slots.
        if (idleTimer >= 420)
        {
            ending = "Stranger";
            saveArray[19] = "1";
            SaveXML();
        }

        if (defaultTimer <= 0 && !isTimeOver)
        {
            // If the cop has opened the door, isTimeOver stays false and this check repeats each
            // frame.
            if(cop.GetComponent<copMainAI>().isOpenedDoor == false)
            {
                hourglasses.Play("idle");
                fix.gameObject.SetActive(false);
                isTimeOver = true;

                StopCoroutine(DefaultTimer());

                defaultTimer = 0;

                text.GetComponent<TextMeshProUGUI>().text = "0";

                cop.GetComponent<copMainAI>().Destroy();
            }
        }
    }

    private IEnumerator IdleTimer()
    {
        yield return new WaitForSeconds(1);

        idleTimer += 1;
        StartCoroutine(IdleTimer());
    }

    /// <summary>
    /// Each run waits a second, lowers the count and starts a fresh copy, so from 30 the chain ends
    /// after 30 seconds.
    /// </summary>
    public IEnumerator DefaultTimer()
    {
        yield return new WaitForSeconds(1);
        if (defaultTimer > 0)
        {

            defaultTimer -= 1;

            StartCoroutine(DefaultTimer());

            text.GetComponent<TextMeshProUGUI>().text = defaultTimer.ToString();
        }
        else
        {
            yield return null;
        }
    }

    public void StartHourGlasses()
    {
        isStarted = true;

        if (hours != null)
        {
            hours.GetComponent<HourGlass>().Flip();

            text.SetActive(true);

            StartCoroutine(FadeImage(false));
        }
    }

    private IEnumerator FadeImage(bool fadeAway)
    {
        // Alpha rises by the frame time, so a fade from 0 to 1 takes about one second.
        for (float i = imgUI.color.a; i <= 1; i += Time.deltaTime)
        {
            imgUI.color = new Color(1, 1, 1, i);
            imgHours.color = new Color(1, 1, 1, i);
            yield return null;
        }
    }

    private IEnumerator FadeBlackScreen(bool fadeAway)
    {
        if (fadeAway == false)
        {
            for (float i = blSpr.color.a; i >= 0; i -= Time.deltaTime)
            {
                blSpr.color = new Color(0, 0, 0, i);

                yield return null;
            }
        }
        else
        {
            if(ending == "Marley")
            {
                yield return new WaitForSeconds(4.5f);
            }
            else if(ending == "Dog")
            {
                yield return new WaitForSeconds(3.5f);
            }
            else if(ending == "runAway")
            {
                yield return new WaitForSeconds(5.5f);
            }
            else if(ending == "garbage")
            {
                yield return new WaitForSeconds(5f);
            }
            else
            {
                yield return new WaitForSeconds(3f);
            }

            // The 1.1 bound lets the last alpha written reach at least 1 for frame times up to 0.1
            // s, which the reload check in Update needs.
            for (float i = blSpr.color.a; i <= 1.1; i += Time.deltaTime)
            {
                blSpr.color = new Color(0, 0, 0, i);

                yield return null;
            }
        }
    }

    public void SaveXML()
    {
        XmlNode node;
        XmlAttribute atr;
        XmlElement ele;
        XmlDocument doc = new XmlDocument();

        XmlNode root = doc.CreateElement("GameSettings");
        doc.AppendChild(root);

        ele = doc.CreateElement("key_bool");
        ele.SetAttribute("value", saveBool.ToString());
        root.AppendChild(ele);

        node = doc.CreateElement("KeysArray");

        for (int i = 0; i < saveArray.Length; i++)
        {
            ele = doc.CreateElement("key");
            ele.SetAttribute("value", saveArray[i].ToString());
            node.AppendChild(ele);
        }

        root.AppendChild(node);

        node = doc.CreateElement("Info");
        atr = doc.CreateAttribute("Unity");
        atr.Value = Application.unityVersion;
        node.Attributes.Append(atr);
        node.InnerText = "Company Name: " + Application.companyName + " :: Product Name: " + Application.productName;
        root.AppendChild(node);

        // Saved as fileName plus .xml in the user's Documents folder, the same path LoadXML reads.
        doc.Save(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + fileName + ".xml");
    }

    private void LoadXML()
    {
        XmlTextReader reader = null;
        try
        {
            List<string> arr = new List<string>();

            reader = new XmlTextReader(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + fileName + ".xml");
            // A null resolver stops the reader from fetching external resources the file refers
            // to.
            reader.XmlResolver = null;

            while (reader.Read())
            {
                if (reader.IsStartElement("key_bool"))
                {
                    bool r;
                    if (bool.TryParse(reader.GetAttribute("value"), out r))
                    {
                        loadBool = r;
                    }
                    // An unparsable value leaves loadBool, and so saveBool, at loadBool's previous
                    // value.
                    saveBool = loadBool;
                }

                if (reader.IsStartElement("KeysArray"))
                {
                    while (reader.ReadToFollowing("key"))
                        arr.Add(reader.GetAttribute("value"));
                }
            }

            loadArray = new string[arr.Count];

            for (int i = 0; i < arr.Count; i++)
                loadArray[i] = arr[i];

            // If the file holds more entries than saveArray, the index error is caught below after
            // the entries that fit are copied.
            for (int i = 0; i < arr.Count; i++)
                saveArray[i] = loadArray[i];

            reader.Close();
        }
        catch (Exception)
        {
            // A missing or malformed file lands here, and any entries already copied stay.
            if (reader != null) reader.Close();
            Debug.Log("Ошибка чтения файла!");
        }
    }

    public void UnlockAchiv()
    {
        if (SteamManager.Initialized)
        {
            // The ending string is used directly as the achievement ID.
            SteamUserStats.SetAchievement(ending);
            SteamUserStats.StoreStats();
        }

            isGameOver = true;
            StartCoroutine(FadeBlackScreen(true));
        }
}
