/// <summary>
/// PlayerPrefs keys and the leaderboard address.
/// </summary>
public class Global {

	public static string _pf_mucdo = "mucdo";
	public static string _pf_score0 = "score0";
	public static string _pf_score1 = "score1";
	public static string _pf_current_level0 = "current_level0";
	public static string _pf_current_level1 = "current_level1";
	public static string _pp_high_score_medium = "high_score_medium";
	public static string _pp_high_score_hard = "high_score_hard";
	public static string _pp_level_max_medium = "level_max_medium";
	public static string _pp_level_max_hard = "level_max_hard";
	public static string _pf_sound = "sound";
	
	/// <summary>
	/// Takes, in order: best score, name, device id, email, game id.
	/// </summary>
	public static string url_up = cls_public.urlUpScore + "score={0}&name={1}&device_id={2}&email={3}&game_id={4}";
	public static string id = cls_public.score_id;
}
