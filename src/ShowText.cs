using UnityEngine;

public class ShowText : MonoBehaviour {

		/// <summary>
		/// Digits are written left-aligned, one per slot. A longer number fills every slot with 9,
		/// so 12345 in 3 slots shows "999". Trailing slots that go unused get their sprite cleared.
		/// </summary>
		public static void SetScore (int _value, GameObject[] _go_numbers, Sprite[] _numbers)
	{
		char[] charArray = _value.ToString ().ToCharArray ();
		if (charArray.Length > _go_numbers.Length) {
			charArray = new string ('9', _go_numbers.Length).ToCharArray ();
		}
		for (int i = 0; i < charArray.Length; i++) {
			int number = int.Parse (charArray [i].ToString ());
			_go_numbers [i].GetComponent<SpriteRenderer> ().sprite = _numbers [number];
		}
		for (int i = charArray.Length; i < _go_numbers.Length; i++) {
			_go_numbers [i].GetComponent<SpriteRenderer> ().sprite = null;
		}
	}
}
