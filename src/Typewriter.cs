/*
 * Types the current message part into a Text, one more character per stringTime tick, and blinks
 * msgArrow once the part is done. initMessage must load the list before StartMessage. Taps either
 * finish typing sooner, start the next part, or, after the last part, hand control once to a
 * tutorial, event, battle or dance manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Typewriter : MonoBehaviour {
	public Text text;
	public float stringTime;

	string[] messageAry;
	int part = 0;
	string allText;
	
	float timer = 0;
    int i;

    public GameObject msgArrow;
    bool typewriteFlg;
	bool arrowFlg;
	bool eventFlg;
	bool eventEndFlg;
    int eventChoise;

    bool tutoFlg;

    /// <summary>
    /// These start true, so the battle and dance end handlers stay off until InitEventBattleFlg or
    /// InitEventDanceFlg arms them.
    /// </summary>
    bool eventBattleFlg = true;
    bool eventDanceFlg = true;

	// Use this for initialization
	void Awake () {
        typewriteFlg = false;
	}
	
	public void initMessage(string[] msgText)
	{
		messageAry = msgText;
		part = 0;
	}

	public void StartMessage()
	{
		// Reads messageAry[part], so initMessage must have run and part must be inside the array.
		allText = messageAry[part];
		
		text.text = string.Empty;
        i = 0;
        typewriteFlg = true;
		arrowFlg = false;
		// Stops the previous part's arrow blink and hides the arrow until this part finishes.
		iTween.Stop(gameObject);
		msgArrow.GetComponent<Image>().color = new Color(1, 1, 1, 0);
	}

	// Update is called once per frame
	void Update ()
	{
        if (typewriteFlg == true)
        {
            timer += Time.deltaTime;
            if (timer >= stringTime)
            {
                timer = 0;
                // Example: for "abc" the text shows "", "a", "ab", "abc" on successive ticks as i
                // goes from 0 to 3. i then reaches 4, which ends typing.
                text.text = allText.Substring(0, i);
                i++;
            }

            if (i > allText.Length)
            {
                typewriteFlg = false;
                Hashtable ht = new Hashtable();
                ht.Add("from", (float)0);
                ht.Add("to", (float)1);
                ht.Add("easetype", iTween.EaseType.linear);
                ht.Add("time", 1f);
                ht.Add("onupdate", "FadeArrow");
                ht.Add("looptype", iTween.LoopType.pingPong);
                // A one-second ping-pong from 0 to 1 feeds FadeArrow and keeps the arrow blinking
                // until StartMessage stops it.
                iTween.ValueTo(gameObject, ht);
            }
        }
    }
	void FadeArrow(float value)
	{
		// A blink stopped by StartMessage still runs until the end of its frame.
		if (typewriteFlg) return;
		msgArrow.GetComponent<Image>().color = new Color(1,1,1,value);
	}

	public void PushMsgBox()
	{
        if (typewriteFlg == true)
        {
            // Moves the cursor near the end rather than past it: for "abc", i becomes 2, so the
            // next ticks show "ab", then "abc", and then typing ends.
            i = System.Math.Max(i, allText.Length - 1);
        }
        else
        {
            arrowFlg = true;
            part++;
            // Past the last part, only the first present manager whose flag is still false is
            // called. Its flag is then set, so further taps do nothing until it is re-armed.
            if (part >= messageAry.Length)
            {
                if (GameObject.FindGameObjectWithTag("Tutorial") && tutoFlg == false)
                {
                    tutoFlg = true;
                    GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialManager>().NextTutorial();
                }
                else if (GameObject.FindGameObjectWithTag("Event") && eventFlg == false)
                {
                    eventFlg = true;
                    // EventEndFlag and SetEventEndChoise decide whether the event ends with the
                    // stored choice or continues.
                    if (eventEndFlg == true)
                    {
                        GameObject.FindGameObjectWithTag("Event").GetComponent<EventManager>().EventEndProcess(eventChoise);
                    }
                    else
                    {
                        GameObject.FindGameObjectWithTag("Event").GetComponent<EventManager>().EventProcess();
                    }
                }
                else if (GameObject.FindGameObjectWithTag("EventBattle") && eventBattleFlg == false)
                {
                    eventBattleFlg = true;
                    GameObject.FindGameObjectWithTag("EventBattle").GetComponent<EventBattleManager>().StartProcess();
                }
                else if (GameObject.FindGameObjectWithTag("EventDance") && eventDanceFlg == false)
                {
                    eventDanceFlg = true;
                    GameObject.FindGameObjectWithTag("EventDance").GetComponent<EventDanceManager>().DanceProcess();
                }
            }
            else
            {
                // Mid-sequence, every present manager is told about the advance, unlike the single
                // handler chosen at the end.
                if (GameObject.FindGameObjectWithTag("Tutorial"))
                {
                    GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialManager>().NextStep();
                }
                // A part whose text is exactly [flash] also spawns the flash prefab at the origin
                // of EventPrefab.
                if (GameObject.FindGameObjectWithTag("Event") && messageAry[part] == "[flash]")
                {
                    GameObject flashObj = Instantiate(Resources.Load("Event/Prefabs/flash")) as GameObject;
                    flashObj.transform.SetParent(GameObject.Find("EventWindow").transform.Find("EventPrefab"), false);
                    flashObj.transform.localPosition = Vector2.zero;
                }
                if (GameObject.FindGameObjectWithTag("EventBattle"))
                {
                    GameObject.FindGameObjectWithTag("EventBattle").GetComponent<EventBattleManager>().NextProcess();
                }
                if (GameObject.FindGameObjectWithTag("EventDance"))
                {
                    GameObject.FindGameObjectWithTag("EventDance").GetComponent<EventDanceManager>().NextProcess();
                }
                StartMessage();
            }
        }
    }

    /// <summary>
    /// These setters re-arm or disarm the one-shot handlers that PushMsgBox calls after the last
    /// part.
    /// </summary>
    public void InitEventFlag()
    {
        eventFlg = false;
    }

	public void EventEndFlag()
	{
		eventEndFlg = true;
	}

    public void InitEventBattleFlg()
    {
        eventBattleFlg = false;
    }

    public void InitEventDanceFlg()
    {
        eventDanceFlg = false;
    }

	public void InitEventEndFlag()
	{
		eventEndFlg = false;
	}

    public void SetEventEndChoise(int choice)
    {
        eventChoise = choice;
    }

    public void InitTutoFlag()
    {
        tutoFlg = false;
    }

    public void StopTutoFlag()
    {
        tutoFlg = true;
    }
}
