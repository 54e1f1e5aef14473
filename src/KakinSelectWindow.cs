/*
 * Shop menu. Awake names the window so other windows can find it, and Start warns when there is no
 * network and greys out the clothes button until gameData.clothesFlg is set. The shop, reform and
 * clothes buttons each create a window under ui_window_place at x 448 and slide it to 0 while this
 * menu slides to -448. The clothes and reform windows slide the menu back in ReturnKakinselect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// ショップ画面の処理です。
/// </summary>
public class KakinSelectWindow : MonoBehaviour {

	//アプリ内課金用オブジェクト
	public GameObject kakinAppCSet;
	//ネットワーク未接続の場合に表示するオブジェクト
	public GameObject networkOutSet;

	//課金シーンに関する処理用オブジェクト
	GameObject game;
	GameData gameData;

	//オブジェクトのプレハブ
	public GameObject kakinShopWindowPref;
	public GameObject reformWindowPref;
	public GameObject clothesWindowPref;
	public GameObject crystalShopWindowPref;

	/// <summary>
	/// The name must equal Constant.GO_MAIN_KAKINSELECT_WINDOW, which ReturnKakinselect uses to
	/// find this menu.
	/// </summary>
	void Awake() {
		this.name = Constant.GO_MAIN_KAKINSELECT_WINDOW;
		game = GameObject.FindGameObjectWithTag( "GameData" );
		gameData = game.GetComponent<GameData>();
	}

	void Start() {
		//ネットになかったらWiFiつなげてって出すよ
		if( Application.internetReachability == NetworkReachability.NotReachable ) {
			// Only warns; the menu stays usable without a network.
			Instantiate( networkOutSet );
		}

		//着せ替えボタンが解禁されてない場合は押せなくする
		if( !gameData.clothesFlg ) {
			// Greying the image only changes its look; disabling the Button is what blocks clicks.
			GameObject.Find( "btnClothes" ).GetComponent<Image>().color = new Color( 0.5f, 0.5f, 0.5f );
			GameObject.Find( "btnClothes" ).GetComponent<Button>().enabled = false;
		}

	}

	/// <summary>
	/// ウィンドウの削除
	/// </summary>
	void DestroyWindow() {
		Destroy( this.gameObject );
	}

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	public void OpenKakinWindow() {
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );
		// The crystal shop window is created as is, with no parent or slide.
		Instantiate( crystalShopWindowPref );
	}

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	public void OpenKakinShopWindow() {
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );

		// The new window starts off one side at x 448 under ui_window_place.
		var kakinShop = Instantiate( kakinShopWindowPref );
		kakinShop.transform.SetParent( GameObject.Find( "ui_window_place" ).transform, false );
		kakinShop.transform.localPosition = new Vector2( 448, 0 );

		// アニメーション追加
		Hashtable thisHash = new Hashtable();
		// Both tweens last 0.2 s, so the menu and the new window move together.
		thisHash.Add( "x", -448f );
		thisHash.Add( "time", 0.2f );
		thisHash.Add( "islocal", true );
		thisHash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( this.gameObject, thisHash );

		Hashtable shopHash = new Hashtable();
		shopHash.Add( "x", 0f );
		shopHash.Add( "time", 0.2f );
		shopHash.Add( "islocal", true );
		shopHash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( kakinShop, shopHash );
	}

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	public void OpenKakinReformWindow() {
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );
		var kakinReform = Instantiate( reformWindowPref );
		kakinReform.transform.SetParent( GameObject.Find( "ui_window_place" ).transform, false );
		kakinReform.transform.localPosition = new Vector2( 448, 0 );

		// アニメーション追加
		Hashtable thisHash = new Hashtable();
		thisHash.Add( "x", -448f );
		thisHash.Add( "time", 0.2f );
		thisHash.Add( "islocal", true );
		thisHash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( this.gameObject, thisHash );

		Hashtable shopHash = new Hashtable();
		shopHash.Add( "x", 0f );
		shopHash.Add( "time", 0.2f );
		shopHash.Add( "islocal", true );
		shopHash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( kakinReform, shopHash );
	}

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	public void OpenKakinClothesWindow() {
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );
		var kakinClothes = Instantiate( clothesWindowPref );
		kakinClothes.transform.SetParent( GameObject.Find( "ui_window_place" ).transform, false );
		kakinClothes.transform.localPosition = new Vector2( 448, 0 );

		// アニメーション追加
		Hashtable thisHash = new Hashtable();
		thisHash.Add( "x", -448f );
		thisHash.Add( "time", 0.2f );
		thisHash.Add( "islocal", true );
		thisHash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( this.gameObject, thisHash );

		Hashtable shopHash = new Hashtable();
		shopHash.Add( "x", 0f );
		shopHash.Add( "time", 0.2f );
		shopHash.Add( "islocal", true );
		shopHash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( kakinClothes, shopHash );
	}
}
