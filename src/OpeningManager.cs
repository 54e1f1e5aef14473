/*
 * Plays a timed opening sequence. One master coroutine starts the scrolling text, launches four
 * scene coroutines at fixed offsets, and then loads the name entry scene; skip loads it at once.
 * Each scene instantiates prefabs under imgField and animates them with iTween, whose ValueTo
 * tweens call this component's methods by name each frame. The shared fields targetObj, scene3Objs
 * and scene4Objs tell those callbacks which objects to scale, fade or move. filterFadeColor sets
 * the tint of the full-screen front filter during each fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpeningManager : MonoBehaviour {

    public GameObject imgField;
    /// <summary>
    /// Background prefabs indexed 0 to 3, used by scenes one to four in turn.
    /// </summary>
    public GameObject[] imgOpeningBg;
    /// <summary>
    /// Indexed 0 to 2 and placed as the three trees of scene three.
    /// </summary>
    public GameObject[] imgOpeningScn3Objs;
    /// <summary>
    /// Indexed 0 to 2 as desk, book and dark in scene four.
    /// </summary>
    public GameObject[] imgOpeningScn4Objs;
    public Image frontFilter;
    /// <summary>
    /// Tint applied by ProcFadeFilter; FadeInFilter and FadeOutFilter set it before each fade,
    /// while the tween drives only the alpha.
    /// </summary>
    private Color filterFadeColor;
    /// <summary>
    /// The object scaled by ZoomSchene1 and ZoomSchene2; scenes one and two set it before starting
    /// their zoom tweens.
    /// </summary>
    private GameObject targetObj;
    private GameObject[] scene3Objs;
    private GameObject[] scene4Objs;

    //文字
    public Text openingString;
    public GameObject stringFilter;
    /// <summary>
    /// Only index 1 is read, as the x end point of the string filter's sweep.
    /// </summary>
    private float[] filterMoveRange = { 0, 1140 };

    void Start() {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Opening");
        }
        StartCoroutine("Opening");
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.OPENING, true);
    }

    /// <summary>
    /// The waits add up to 15 + 23 + 20 + 29 = 87 seconds, the same duration as the text scroll in
    /// MoveString, so the text finishes as the scene loads.
    /// </summary>
    IEnumerator Opening() {
        //ここから文章
        MoveString();
        //ここからシーン1
        StartCoroutine("OpeningSchene1");
        // Each wait outlasts the scene it follows. Scene one runs 2 + 9 + 2.5 = 13.5 s, scene two
        // 21 s, scene three 18 s and scene four 26 s. This keeps the scenes from running at once
        // while they share targetObj and the filter colour.
        yield return new WaitForSeconds(15);
        //ここからシーン2
        StartCoroutine("OpeningSchene2");
        yield return new WaitForSeconds(23);
        //ここからシーン3
        StartCoroutine("OpeningSchene3");
        yield return new WaitForSeconds(20);
        //ここからシーン4
        StartCoroutine("OpeningSchene4");
        yield return new WaitForSeconds(29);
        SceneManager.LoadScene("NameMaking");

    }

    IEnumerator OpeningSchene1() {
        //背景出力
        GameObject imgbg = Instantiate(imgOpeningBg[0]);
        imgbg.transform.SetParent(imgField.transform, false);
        // Starts far below; the MoveTo below raises it to local y -38.758 over five seconds.
        imgbg.transform.localPosition = new Vector2(0, -857.7576f);
        targetObj = imgbg;
        //FadeInFilter
        FadeInFilter(1,new Color(0f,0,0));
        //画像をDownTo（微量）
        yield return new WaitForSeconds(2);
        Hashtable hash = new Hashtable();
        hash.Add("time", 5f);
        hash.Add("y", -38.758f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal",true);
        iTween.MoveTo(imgbg, hash);
        // Nine seconds covers the five-second move plus a four-second hold.
        yield return new WaitForSeconds(9);
        hash = new Hashtable();
        hash.Add("time", 2f);
        hash.Add("from", 1.0f);
        hash.Add("to", 2.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate","ZoomSchene1");
        // Doubles the scale over 2 s through ZoomSchene1. The filter fades to white over the same
        // 2 s, so the image is covered before it is destroyed 2.5 s later.
        iTween.ValueTo(gameObject, hash);
        //画像を黒から白にフェードアウト
        FadeOutFilter(2, new Color(1f, 1f, 1f));
        yield return new WaitForSeconds(2.5f);
        //このオブジェクトをデストロイ
        Destroy(imgbg);
    }

    IEnumerator OpeningSchene2()
    {
        // Fades in from white, continuing the white cover left at the end of scene one.
        FadeInFilter(0.5f,new Color(1f, 1f, 1f));
        //背景出力
        GameObject imgbg = Instantiate(imgOpeningBg[1]);
        imgbg.transform.SetParent(imgField.transform, false);
        // Zero offsets make the rect match its anchors.
        imgbg.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        imgbg.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        //ちょっと待つ
        yield return new WaitForSeconds(2);
        //拡大
        targetObj = imgbg;
        Hashtable hash = new Hashtable();
        hash.Add("time",15f);
        hash.Add("from",1.0f);
        hash.Add("to",4.472f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene2");
        // Zooms from 1 to 4.472 over 15 s; the second zoom starts from that same value so the
        // scale does not jump.
        iTween.ValueTo(gameObject, hash);
        //ヤサイチカラHA
        Hashtable yusaHash = new Hashtable();
        yusaHash.Add("y", -0.3f);
        yusaHash.Add("time", 1f);
        yusaHash.Add("looptype", iTween.LoopType.pingPong);
        yusaHash.Add("easetype", iTween.EaseType.linear);
        yusaHash.Add("islocal", true);
        // Adds -0.3 to local y and ping-pongs each second, a small bob that repeats until
        // iTween.Stop.
        iTween.MoveAdd(imgbg, yusaHash);

        yield return new WaitForSeconds(15);
        // Stops only tweens on imgbg, that is the bob; the zoom ValueTo belongs to this
        // component's object and has already run its 15 s.
        iTween.Stop(imgbg);

        //再拡大
        hash = new Hashtable();
        hash.Add("time", 3f);
        hash.Add("from", 4.472f);
        hash.Add("to", 8.0f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene2");
        iTween.ValueTo(gameObject, hash);

        // The one-second fade starts 2 s into the 3 s zoom, so both end together, and imgbg is
        // destroyed a second later.
        yield return new WaitForSeconds(2);

        FadeOutFilter(1, new Color(1f, 1f, 1f));

        yield return new WaitForSeconds(2);
        Destroy(imgbg);
    }

    IEnumerator OpeningSchene3()
    {
        // Slot 0 is the background and slots 1 to 3 the trees. ZoomSchene3 scales all four
        // together, so every slot is filled before that zoom starts.
        scene3Objs = new GameObject[4];

        FadeInFilter(0.5f, new Color(1f, 1f, 1f));
        //背景出力
        GameObject imgbg = Instantiate(imgOpeningBg[2]);
        imgbg.transform.SetParent(imgField.transform, false);
        imgbg.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        imgbg.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        scene3Objs[0] = imgbg;
        //木1
        GameObject wood1 = Instantiate(imgOpeningScn3Objs[0]);
        wood1.transform.SetParent(imgField.transform, false);
        wood1.transform.localPosition = new Vector2(90, 5.9f);
        wood1.GetComponent<RectTransform>().offsetMax =new Vector2(100, 0);
        wood1.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        scene3Objs[1] = wood1;
        //木2
        GameObject wood2 = Instantiate(imgOpeningScn3Objs[1]);
        wood2.transform.SetParent(imgField.transform, false);
        wood2.transform.localPosition = new Vector2(-90, 25);
        wood2.GetComponent<RectTransform>().offsetMax = new Vector2(-212, -49);
        wood2.GetComponent<RectTransform>().offsetMin = new Vector2(0.00201416f, 23);
        scene3Objs[2] = wood2;
        //木3
        GameObject wood3 = Instantiate(imgOpeningScn3Objs[2]);
        wood3.transform.SetParent(imgField.transform, false);
        wood3.transform.localPosition = new Vector2(-2, 74);
        scene3Objs[3] = wood3;

        yield return new WaitForSeconds(3);

        //少士拡大
        Hashtable hash = new Hashtable();
        hash.Add("time", 10f);
        hash.Add("from", 1.0f);
        hash.Add("to", 2f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene3");
        iTween.ValueTo(gameObject, hash);

        yield return new WaitForSeconds(2);

        //木3移動
        Hashtable wood3Hash = new Hashtable();
        // The trees slide sideways starting 0, 1 and 3 seconds apart, each over 5 s: wood3 to x
        // -796, wood1 to 796 and wood2 to -680.
        wood3Hash.Add("x", -796f);
        wood3Hash.Add("time", 5f);
        wood3Hash.Add("easetype", iTween.EaseType.linear);
        wood3Hash.Add("islocal", true);
        wood3Hash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(wood3, wood3Hash);

        yield return new WaitForSeconds(1);

        Hashtable wood1Hash = new Hashtable();
        wood1Hash.Add("x", 796f);
        wood1Hash.Add("time", 5f);
        wood1Hash.Add("easetype", iTween.EaseType.linear);
        wood1Hash.Add("islocal", true);
        wood1Hash.Add("oncompletetarget", gameObject);

        iTween.MoveTo(wood1, wood1Hash);

        yield return new WaitForSeconds(2);

        Hashtable wood2Hash = new Hashtable();
        wood2Hash.Add("x", -680f);
        wood2Hash.Add("time", 5f);
        wood2Hash.Add("easetype", iTween.EaseType.linear);
        wood2Hash.Add("oncompletetarget", gameObject);
        wood2Hash.Add("islocal", true);

        iTween.MoveTo(wood2, wood2Hash);

        yield return new WaitForSeconds(8);

        // Fades to black over one second; scene four then fades in from black.
        FadeOutFilter(1, new Color(0f, 0f, 0f));
        yield return new WaitForSeconds(2);
        Destroy(imgbg);
    }

    IEnumerator OpeningSchene4()
    {
        // Slot 0 background, 1 desk, 2 book, 3 dark; FadeDesk, FadeBook and MoveScene4Bg address
        // these slots by index.
        scene4Objs = new GameObject[4];

        FadeInFilter(0.5f, new Color(0f, 0f, 0f));
        //背景出力
        GameObject imgbg = Instantiate(imgOpeningBg[3]);
        imgbg.transform.SetParent(imgField.transform, false);
        imgbg.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        imgbg.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        scene4Objs[0] = imgbg;
        //机
        GameObject desk = Instantiate(imgOpeningScn4Objs[0]);
        desk.transform.SetParent(imgField.transform, false);
        desk.GetComponent<RectTransform>().offsetMax = new Vector2(-200, -200);
        desk.GetComponent<RectTransform>().offsetMin= new Vector2(0, 0);
        scene4Objs[1] = desk;
        //本
        GameObject book = Instantiate(imgOpeningScn4Objs[1]);
        book.transform.SetParent(imgField.transform, false);
        book.transform.localPosition = new Vector2(-90, 25);
        book.GetComponent<RectTransform>().offsetMax = new Vector2(-170, -300);
        book.GetComponent<RectTransform>().offsetMin = new Vector2(130, 0);
        scene4Objs[2] = book;
        //闇
        GameObject dark = Instantiate(imgOpeningScn4Objs[2]);
        dark.transform.SetParent(imgField.transform, false);
        dark.transform.localPosition = new Vector2(-90, 25);
        dark.GetComponent<RectTransform>().offsetMax = new Vector2(30, 5);
        dark.GetComponent<RectTransform>().offsetMin = new Vector2(-36, 0);
        scene4Objs[3] = dark;

        yield return new WaitForSeconds(3);

        Hashtable hash = new Hashtable();
        hash.Add("time", 15f);
        hash.Add("from", 1.0f);
        hash.Add("to", 4f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        hash.Add("onupdate", "ZoomSchene4");
        // Scales all four objects from 1 to 4 over 15 s.
        iTween.ValueTo(gameObject, hash);

        yield return new WaitForSeconds(2f);

        Hashtable bookFadeHash = new Hashtable();
        bookFadeHash.Add("time", 1.5f);
        bookFadeHash.Add("from", 1.0f);
        bookFadeHash.Add("to", 0f);
        bookFadeHash.Add("easetype", iTween.EaseType.linear);
        bookFadeHash.Add("onupdate", "FadeBook");
        // The book fades to transparent over 1.5 s; two seconds later the desk does the same.
        iTween.ValueTo(gameObject, bookFadeHash);

        yield return new WaitForSeconds(2f);

        Hashtable deskFadeHash = new Hashtable();
        deskFadeHash.Add("time", 1.5f);
        deskFadeHash.Add("from", 1.0f);
        deskFadeHash.Add("to", 0f);
        deskFadeHash.Add("easetype", iTween.EaseType.linear);
        deskFadeHash.Add("onupdate", "FadeDesk");
        iTween.ValueTo(gameObject, deskFadeHash);

        yield return new WaitForSeconds(13f);

        Hashtable bgMoveHash = new Hashtable();
        bgMoveHash.Add("from",0f);
        bgMoveHash.Add("to", -477f);
        bgMoveHash.Add("time", 5f);
        bgMoveHash.Add("easetype", iTween.EaseType.linear);
        bgMoveHash.Add("onupdate", "MoveScene4Bg");
        // Slides the background rect down by 477 units over 5 s through MoveScene4Bg, after the
        // zoom has finished.
        iTween.ValueTo(gameObject, bgMoveHash);

        yield return new WaitForSeconds(4);

        // Ends on white over 2 s. This coroutine returns 26 s after it starts, at 84 s into the
        // opening, three seconds before the scene change.
        FadeOutFilter(2, new Color(1f, 1f, 1f));

        yield return new WaitForSeconds(2);

    }

    /// <summary>
    /// Alpha goes from 1 to 0 over timer seconds, clearing the filter. The colour is stored first
    /// because ProcFadeFilter reads it on every update.
    /// </summary>
    void FadeInFilter(float timer,Color color)
    {
        Hashtable hash = new Hashtable();
        filterFadeColor = color;
        hash.Add("from", 1.0f);
        hash.Add("to", 0f);
        hash.Add("time", timer);
        hash.Add("onupdate", "ProcFadeFilter");
        iTween.ValueTo(gameObject, hash);
    }
    /// <summary>
    /// The reverse of FadeInFilter: alpha goes from 0 to 1, covering the scene with the given
    /// colour.
    /// </summary>
    void FadeOutFilter(float timer,Color color)
    {
        Hashtable hash = new Hashtable();
        filterFadeColor = color;
        hash.Add("from", 0f);
        hash.Add("to", 1.0f);
        hash.Add("time", timer);
        hash.Add("onupdate", "ProcFadeFilter");
        iTween.ValueTo(gameObject, hash);
    }
    void ProcFadeFilter(float value)
    {
        // For example, one second into FadeOutFilter(2, white) the value is 0.5, giving
        // half-transparent white.
        frontFilter.color = new Color(filterFadeColor.r, filterFadeColor.g, filterFadeColor.b, value);
    }

    void ZoomSchene1(float value)
    {
        targetObj.transform.localScale = new Vector2(value, value);
    }
    void ZoomSchene2(float value)
    {
        targetObj.transform.localScale = new Vector2(value, value);
    }
    void ZoomSchene3(float value)
    {
        // Every slot must hold an object; an empty slot would throw here when it is scaled.
        for(int i=0;i< scene3Objs.Length;i++)
        {
            scene3Objs[i].transform.localScale = new Vector2(value, value);
        }
    }
    void ZoomSchene4(float value)
    {
        for (int i = 0; i < scene4Objs.Length; i++)
        {
            scene4Objs[i].transform.localScale = new Vector2(value, value);
        }
    }
    void MoveScene4Bg(float value)
    {
        // Setting both offsets to (0, value) moves the top and bottom edges by the same amount,
        // keeping the height. At -477 the whole rect sits 477 units lower and its x offsets are
        // zeroed.
        scene4Objs[0].GetComponent<RectTransform>().offsetMax = new Vector2(0, value);
        scene4Objs[0].GetComponent<RectTransform>().offsetMin = new Vector2(0, value);
    }
    void FadeBook(float value)
    {
        // Only the alpha varies; the RGB is reset to white.
        scene4Objs[2].GetComponent<Image>().color = new Color(1f,1f,1f,value);
    }
    void FadeDesk(float value)
    {
        scene4Objs[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, value);
    }
    void DestroyObject(GameObject obj)
    {
        Destroy(obj);
    }

    void OpeningMessage(string moji)
    {
        // Each new message resets the filter and sweeps it across again.
        openingString.text = moji;
        MoveStringFilter();
    }

    void MoveString()
    {
        // Starts at y -1602 and rises to 1172 over 87 s, about (1172 + 1602) / 87 ≈ 31.9 units per
        // second.
        openingString.gameObject.transform.localPosition = new Vector2(0, -1602f);
        Hashtable hash = new Hashtable();
        hash.Add("y", 1172f);
        hash.Add("time", 87f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(openingString.gameObject, hash);
    }

    void MoveStringFilter()
    {
        // Reset to the origin before each sweep to x 1140 over 5 s.
        stringFilter.transform.localPosition = Vector2.zero;
        Hashtable hash = new Hashtable();
        hash.Add("x", filterMoveRange[1]);
        hash.Add("time", 5f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(stringFilter, hash);
    }

    public void SkipOpening() {
        // Loads the next scene at once; this scene's objects are unloaded along with their
        // coroutines and tweens.
        SceneManager.LoadScene("NameMaking");
    }

}
