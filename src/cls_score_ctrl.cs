/*
 * Shows _score as six digit sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class cls_score_ctrl : MonoBehaviour {
	
	public int _score;
	public int _level;
	public int _target;
	public Image[] img_scores;
	public Sprite[] _sprites;
	
	void Start1 () {
	}
	
	void Start () {
		
		// The score is clamped to 0–999999 and left-padded to six digits, so 1234 becomes
		// "001234". Each image takes one digit from the left.
		string _score_string = Mathf.Clamp (_score, 0, 999999).ToString ();
		char[] _array_score = _score_string.PadLeft (6,'0').ToCharArray ();
		
		for (int i = 0; i < img_scores.Length; i++) {
			img_scores [i].sprite = _sprites [int.Parse (_array_score [i].ToString ())];
		}
		if (_score >= _target) {
		}
	}
}
