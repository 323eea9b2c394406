/*
 * Holds shared constants, score tables and Android calls. Static scene names are passed to
 * Application.LoadLevel, and static score-server strings are built from a common prefix. The
 * static tables turn a count or a level into points. ExitGame, ShowAdmodFull and getEmail reach
 * the current Unity activity through JNI, and only on Android.
 */
using UnityEngine;

public enum StateGame{
	GameOver,
	NextLevel,
	Pause,
	Play
}

public class cls_public : MonoBehaviour {

	string _tag_level_game = "level_game";
	string _tag_level_lock = "level_lock";
	string _tag_level_unlock = "level_unlock";
	string _tag_slider_volumn = "slider_volumn";
	string _tag_txt_target = "txt_target";
	string _tag_txt_stage = "txt_stage";
	string _tag_score = "score";
	string _top_one = "medal_one";
	string _top_two = "medal_two";
	string _top_three = "medal_three";
	
	/// <summary>
	/// Scene names given to Application.LoadLevel, so they must match the build's scene names.
	/// </summary>
	public static string _sc_your_score = "yourscore";
	public static string _sc_game_over = "gameover";
	public static string _sc_game_play = "gameplay";
	public static string _sc_high_score = "highscore";
	public static string _sc_level_up = "levelup";
	public static string _sc_main = "main";
	public static string _sc_setting = "setting";
	
	public static string _bg_bgplay = "bgplay";
	public static string _bg_bgplay1 = "bgplay1";
	public static string _bg_bgplay2 = "bgplay2";
	
	public static string score_id = "YOUR_GAME_ID";
	public static string prefix = "http://highscores.example:8089/sc/";
	public static string urlUpScore = prefix + "score.jsp?";
	public static string urlEditName = prefix + "editName.jsp";
	/// <summary>
	/// These two strings end in a query parameter, and the caller appends its value.
	/// </summary>
	public static string urlTopPlayer = prefix + "GetDC?game_id=" + score_id + "&page=";
	public static string urlgetScore = prefix + "getDiem?game_id=" + score_id + "&mark=";
	
	/// <summary>
	/// The instance tag properties read and write these per-instance fields, which start at the
	/// defaults above.
	/// </summary>
	public string Tag_txt_stage {
		get {
			return _tag_txt_stage;
		}
		set {
			_tag_txt_stage = value;
		}
	}

	public string Tag_txt_target {
		get {
			return _tag_txt_target;
		}
		set {
			_tag_txt_target = value;
		}
	}

	public string Tag_score {
		get {
			return _tag_score;
		}
		set {
			_tag_score = value;
		}
	}

	public string Tag_level_unlock {
		get {
			return _tag_level_unlock;
		}
		set {
			_tag_level_unlock = value;
		}
	}

	public string Tag_level_lock {
		get {
			return _tag_level_lock;
		}
		set {
			_tag_level_lock = value;
		}
	}

	public string Tag_slider_volumn {
		get {
			return _tag_slider_volumn;
		}
		set {
			_tag_slider_volumn = value;
		}
	}

	public string Tag_level_game {
		get {
			return _tag_level_game;
		}
		set {
			_tag_level_game = value;
		}
	}

	/// <summary>
	/// The bonus shrinks by 20 more at each step, so it equals 2000 - 10*n*(n+1). For example, 3
	/// gives 2000-120=1880 and 10 gives 900. Any count below 0 or above 10 gives 0.
	/// </summary>
	public static int _bonus(int _count_item)
	{
		switch (_count_item) {
		case 0:
			return 2000;
		case 1:
			return 1980;
		case 2:
			return 1940;
		case 3:
			return 1880;
		case 4:
			return 1800;
		case 5:
			return 1700;
		case 6:
			return 1580;
		case 7:
			return 1440;
		case 8:
			return 1280;
		case 9:
			return 1100;
		case 10:
			return 900;
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Looks up levels 1 to 40 in the table. Any other level returns level*5000, so 41 gives 205000
	/// and 0 gives 0.
	/// </summary>
	public static int _target (int level)
	{
		switch (level) {
		case 1:
			return 3000;
		case 2:
			return 5000;
		case 3:
			return 8000;
		case 4:
			return 12000;
		case 5:
			return 16100;
		case 6:
			return 20300;
		case 7:
			return 24600;
		case 8:
			return 29000;
		case 9:
			return 32500;
		case 10:
			return 37100;
		case 11:
			return 41800;
		case 12:
			return 46600;
		case 13:
			return 50500;
		case 14:
			return 55500;
		case 15:
			return 65500;
		case 16:
			return 72500;
		case 17:
			return 79600;
		case 18:
			return 86800;
		case 19:
			return 94100;
		case 20:
			return 104100;
		case 21:
			return 112100;
		case 22:
			return 120200;
		case 23:
			return 128400;
		case 24:
			return 136700;
		case 25:
			return 147700;
		case 26:
			return 156100;
		case 27:
			return 164600;
		case 28:
			return 173200;
		case 29:
			return 181900;
		case 30:
			return 192900;
		case 31:
			return 200700;
		case 32:
			return 209600;
		case 33:
			return 218600;
		case 34:
			return 227700;
		case 35:
			return 240000;
		case 36:
			return 249200;
		case 37:
			return 258500;
		case 38:
			return 267900;
		case 39:
			return 277400;
		case 40:
			return 290100;
		default:
			return level * 5000;
		}
	}
	
	/// <summary>
	/// Looks up levels 1 to 15 in the table. Any other level returns level*2400, e.g. 16 gives
	/// 38400.
	/// </summary>
	public static int _hard(int level)
	{
		// Level sẽ bắt đầu từ 1
		switch (level) {
		case 1:
			return 1000;
		case 2:
			return 2200;
		case 3:
			return 3600;
		case 4:
			return 5200;
		case 5:
			return 7000;
		case 6:
			return 8800;
		case 7:
			return 10800;
		case 8:
			return 13000;
		case 9:
			return 15400;
		case 10:
			return 19400;
		case 11:
			return 21900;
		case 12:
			return 24500;
		case 13:
			return 27200;
		case 14:
			return 30000;
		case 15:
			return 34000;
		default:
			return level * 2400;
		}
	}
	
	public string Top_three {
		get {
			return _top_three;
		}
		set {
			_top_three = value;
		}
	}

	public string Top_two {
		get {
			return _top_two;
		}
		set {
			_top_two = value;
		}
	}

	public string Top_one {
		get {
			return _top_one;
		}
		set {
			_top_one = value;
		}
	}

	/// <summary>
	/// On Android, calls showDialogGame on the current activity. On other platforms it does
	/// nothing.
	/// </summary>
	public static void ExitGame()
	{
		print ("ff");
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass ajc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
			ajo.Call ("showDialogGame");
		}
	}
	
	public static void ShowAdmodFull()
	{
		// Check if platform is Android
		if (Application.platform == RuntimePlatform.Android) {
			print ("abc");
			AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
			ajo.Call("showFullAdsNormal");
		}
	}
	
	/// <summary>
	/// Returns "" on other platforms. On Android it returns whatever the activity's getEmail gives.
	/// </summary>
	public static string getEmail()
	{
		string email ="";
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
			email = ajo.Call<string>("getEmail");
		}
		return email;
	}
}
