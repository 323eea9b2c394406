/*
 * Runs a tile-clearing board game in which clicking a tile clears its orthogonally connected group
 * of the same type, the columns fall and close up, and the round ends when no two neighbours
 * match. Update turns mouse clicks into OnClickAction, which flood-fills DictItemSelected and
 * starts Action_Item. Action_Item then runs SortGrid, SortRow and, when the round is over,
 * ScoreBonus. DictItemEnable maps every grid position to the tile standing there, and MovePosition
 * keeps it, the cells array and each tile's point in step. _isDoing gates clicks while the grid is
 * filling or a clear is in progress.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grid coordinate used as a dictionary key; default struct equality compares x and y, so a freshly
/// built TilePoint finds an existing entry.
/// </summary>
public struct TilePoint
{
	public int x;
	public int y;

	public TilePoint (int px, int py)
	{
		x = px;
		y = py;
	}

	public override string ToString ()
	{
		return "(" + x + ", " + y + ")";
	}


}

public class GameManager : MonoBehaviour
{
	internal static GameManager Instance;
	public GameObject grid;
	public GameObject panel;
	public GameObject _go_score_plus;
	public GameObject _go_bg;
	public Button btn_pause;
	public Button btn_music;
	public GameObject fruitItemPrefab;
	public Material[] mat_fruits;
	public GameObject _effect1;
	public GameObject _effect2;
	public GameObject _effect_destroy;
	public GameObject _effect_column, _lighting_row, _lighting_column, _excellent, _good, _super;
	public GameObject _go_win;
	public GameObject _go_gameover;
	public GameObject go_scores, go_pause;
	public GameObject _go_bonus;
	/// <summary>
	/// While true, Update ignores clicks; set by DisplayTileGrid, ScorePlus and ScoreBonus, cleared
	/// after the grid fills and at the end of SortRow.
	/// </summary>
	public bool _isDoing;
	public StateGame stategame;

	#region [====private====]

	private int _state_effect;
	private int _count_item;
	private int _count_list_item;
	/// <summary>
	/// Points per tile per group member: 5 at difficulty 0, otherwise 10; ScorePlus multiplies it
	/// by the group size.
	/// </summary>
	private int _power;
	private cls_fruit_item _tile_click;
	private List<cls_fruit_item> tiles;
	/// <summary>
	/// Number of tile types dealt, as the exclusive upper bound given to Random.Range in
	/// DisplayTileGrid.
	/// </summary>
	public int _max_choise_item = 3;
	public float cellScaleWidth = 1F;
	public float cellScaleHeight = 1F;
	public float cellWidth = 0.6f;
	public float cellHeight = 0.6f;
	int Width = 10;
	int Height = 12;
	/// <summary>
	/// Tiles of the group being cleared, keyed by their position at selection time; filled by
	/// Count_List_Item and emptied in OnClickAction and SortRow.
	/// </summary>
	Dictionary<TilePoint, cls_fruit_item> DictItemSelected = new Dictionary<TilePoint, cls_fruit_item> ();
	public Dictionary<TilePoint, cls_fruit_item> DictItemEnable = new Dictionary<TilePoint, cls_fruit_item> ();
	/// <summary>
	/// Kept parallel to DictItemEnable: MovePosition swaps entries here whenever it swaps two
	/// tiles, so cells[p] stays the Cell of the tile at p.
	/// </summary>
	Cell[,] cells = new Cell[Data.tileWidth, Data.tileHeight];
	public Vector2 _sizeGrid = new Vector2 (4.2F, 5.3F); //width, height
	public AudioClip[] _sound_items;
	AudioSource _audioSource;
	#endregion
	#region [====Unity====]

	void Awake ()
	{
		Instance = this;
		btn_music.onClick.AddListener (delegate() {
			if (AudioListener.volume > 0) {
				AudioListener.volume = 0;
				btn_music.image.color = Color.gray;
			} else {
				AudioListener.volume = PlayerPrefs.GetFloat (Global._pf_sound);
				btn_music.image.color = Color.white;
			}
		});

		btn_pause.onClick.AddListener (delegate() {
			ChangeState (StateGame.Pause);
		});
	}


	void Start ()
	{
		// Time.timeScale is global and survives scene loads, and ChangeState sets it to 0 for
		// every other state, so entering Play here restores it to 1.
		ChangeState (StateGame.Play);
		_DefaultPlayerPrefs ();
		_power = PlayerPrefs.GetInt (Global._pf_mucdo) == 0 ? 5 : 10;
		_max_choise_item = PlayerPrefs.GetInt (Global._pf_mucdo) == 0 ? 4 : 5;
		// Cell pitch in grid units: 4.2 / 10 = 0.42 wide and 5.3 / 13 ≈ 0.408 high; both draw
		// methods read these, so they must be set first.
		cellScaleWidth = _sizeGrid.x / Data.tileWidth;
		cellScaleHeight = _sizeGrid.y / Data.tileHeight;
		DisplayBackgroud ();
		StartCoroutine (DisplayTileGrid ());
		_count_item = Data.tileWidth * Data.tileHeight;
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				// The collider is on a child of the tile, so the component is looked up on the hit
				// object's parent; a null result skips the click.
				cls_fruit_item tile = hit.transform.parent.gameObject.GetComponent<cls_fruit_item> ();
				if (tile && !_isDoing) {
					OnClickAction (tile);
				}
			}
		}
		// Escape pauses during play; in any other state it loads the first scene.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (stategame == StateGame.Play) {
				ChangeState (StateGame.Pause);
			} else {
				Application.LoadLevel (0);
			}
		}


	}

	#endregion
	#region [====display tile grid====]

	/// <summary>
	/// Places a background square under every cell whose x + y is odd, giving a checkerboard, and
	/// scales it so a 0.6-unit square fills one cell.
	/// </summary>
	public void DisplayBackgroud ()
	{
		tiles = new List<cls_fruit_item> ();
		Vector3 scaleitem = new Vector3 (cellScaleWidth / 0.6f, cellScaleHeight / 0.6f, 1F);
		for (int y = 0; y < Data.tileHeight; y++) {
			for (int x = 0; x < Data.tileWidth; x++) {
				if ((x + y) % 2 != 0) {
					// Centers the columns around x = 0: with pitch 0.42, column 0 sits at (0 - 5)
					// * 0.42 + 0.21 = -1.89 and column 9 at +1.89.
					float _pos_x = (x - Data.tileWidth / 2f) * cellScaleWidth + cellScaleWidth / 2f;
					GameObject instance = ICTools.AddChild (grid, _go_bg);
					instance.transform.localScale = scaleitem;
					instance.transform.localPosition = new Vector3 (_pos_x, y * cellScaleHeight);
				}
			}
		}
	}

	/// <summary>
	/// Builds the board row by row, pausing 0.25 s per row. Each tile gets a random type, a
	/// material, a registration in DictItemEnable, and a drop-in tween. Clicks stay blocked until 2
	/// s after the last tile.
	/// </summary>
	IEnumerator DisplayTileGrid ()
	{
		_isDoing = true;
		Vector3 scaleitem = new Vector3 (cellScaleWidth / 0.6f, cellScaleHeight / 0.6f, 1F);
		AudioSource _audio_source = grid.AddComponent<AudioSource> ();
		_audio_source.clip = _sound_items [1];
		tiles = new List<cls_fruit_item> ();
		for (int y = 0; y < Data.tileHeight; y++) {
			for (int x = 0; x < Data.tileWidth; x++) {
				cells [x, y] = new Cell ();
				// Random.Range with ints excludes its maximum, so the result is 0 to
				// _max_choise_item - 1 and the cast gives enum values 1 to _max_choise_item, never
				// Empty; with 5 types that is F1..F4 and F6.
				cells [x, y].cellType = (Data.TileTypes)(Random.Range (0, _max_choise_item) + 1);
				int type = (int)cells [x, y].cellType;
				Material _mat = mat_fruits [type - 1];
				GameObject instance = ICTools.AddChild (grid, fruitItemPrefab);
				instance.GetComponentInChildren<MeshRenderer> ().material = _mat;
				instance.transform.localScale = scaleitem;
				if (!DictItemEnable.ContainsKey (new TilePoint (x, y))) {
					DictItemEnable.Add (new TilePoint (x, y), instance.GetComponent<cls_fruit_item> ());
				}
				float _pos_x = (x - Data.tileWidth / 2f) * cellScaleWidth + cellScaleWidth / 2f;
				instance.transform.localPosition = new Vector3 (_pos_x, y * cellScaleHeight, 1F);
				// Cells on one checkerboard colour start one cellHeight higher than the others, so
				// neighbouring tiles land at different moments.
				if ((x + y) % 2 == 0) {
					iTween.MoveFrom (instance, iTween.Hash ("position", new Vector3 (0, 4F + cellHeight), "time", 1.5F));
				} else {
					iTween.MoveFrom (instance, iTween.Hash ("position", new Vector3 (0, 4F), "time", 1.5F));
				}
				StartCoroutine (PlayAudioRows (1.98f, _audio_source));
				var tile = instance.GetComponent<cls_fruit_item> ();
				tile.target = gameObject;
				tile.cell = cells [x, y];
				tile.point = new TilePoint (x, y);
				tiles.Add (tile);
				// Only the final cell waits 2 s before re-enabling clicks; the row's 0.25 s wait
				// still follows it.
				if (y == Data.tileHeight - 1 && x == Data.tileWidth - 1) {
					yield return new WaitForSeconds (2F);
					_isDoing = false;
				}
			}
			yield return new WaitForSeconds (0.25f);
		}

	}

	IEnumerator PlayAudioRows (float _time, AudioSource _audio_source)
	{
		yield return new WaitForSeconds (_time);
		_audio_source.volume = 0.9F;
		_audio_source.Play ();
	}

	/// <summary>
	/// Returns the material of the tile offset by (x, y) from _point, or null when that position is
	/// off the grid.
	/// </summary>
	Material _materialFruit (TilePoint _point, int x = 0, int y = 0)
	{
		if (_point.x + x < 0 || _point.y + y < 0 || _point.x + x > Data.tileWidth - 1 || _point.y + y > Data.tileHeight - 1) {
			return null;
		} else {
			return DictItemEnable [new TilePoint (_point.x + x, _point.y + y)].mat;
		}
	}
	#endregion
	#region [====function====]

	/// <summary>
	/// Recursive flood fill: finds tiles at Manhattan distance 1 from a that are not yet selected,
	/// and adds and recurses into those of a's type. The query is lazy, so tiles selected by deeper
	/// calls are skipped. Example: clicking F1 at (2,0) with F1 at (3,0) and (3,1) selects 3.
	/// </summary>
	int Count_List_Item (cls_fruit_item a)
	{
		IEnumerable<cls_fruit_item> _items = DictItemEnable.Values.Where (x => Mathf.Abs (a.point.x - x.point.x) + Mathf.Abs (a.point.y - x.point.y) == 1 && !DictItemSelected.ContainsValue (x));
		foreach (var _item in _items) {
			if (_item.cell.cellType == a.cell.cellType) {
				DictItemSelected.Add (_item.point, _item);
				Count_List_Item (_item);
			}
		}
		return DictItemSelected.Count;
	}

	/// <summary>
	/// Swaps two tiles completely: their point fields, their Cell entries in cells, their world
	/// positions and their DictItemEnable keys.
	/// </summary>
	void MovePosition (cls_fruit_item a, cls_fruit_item b)
	{
		Vector3 _oldpos = a.transform.position;
		Vector3 _newpos = b.transform.position;
		TilePoint _oldpoint = a.point;
		TilePoint _newpoint = b.point;
		a.point = _newpoint;
		b.point = _oldpoint;
		var _newcell = cells [_oldpoint.x, _oldpoint.y];
		cells [_oldpoint.x, _oldpoint.y] = cells [_newpoint.x, _newpoint.y];
		cells [_newpoint.x, _newpoint.y] = _newcell;
		a.transform.position = _newpos;
		b.transform.position = _oldpos;
		// Both keys are removed before re-adding because Dictionary.Add throws when a key is
		// already present.
		DictItemEnable.Remove (_oldpoint);
		DictItemEnable.Remove (_newpoint);
		DictItemEnable.Add (a.point, a);
		DictItemEnable.Add (b.point, b);
	}

	#region [====Action====]

	/// <summary>
	/// Clears the selected tiles one at a time, then waits for the effects. It passes the group's
	/// column span and lowest row to SortGrid.
	/// </summary>
	IEnumerator Action_Item ()
	{
		foreach (var item in DictItemSelected) {
			// Each tile scores group size × _power, so the group totals size² × _power; for 3
			// tiles at power 5, three popups of +15 make 45.
			ScorePlus (DictItemSelected.Values.Count, item.Value.transform.position, item.Value.cell.cellType);
			item.Value.transform.GetChild (0).gameObject.SetActive (false);
			item.Value.cell.cellType = Data.TileTypes.Empty;
			Instantiate (_effect_destroy, item.Value.transform.position, Quaternion.identity);
			SetupAudioSource (item.Value.gameObject, 0);
			yield return new WaitForSeconds (0.01f);
		}
		yield return new WaitForSeconds (0.7f);
		int xMin = DictItemSelected.Min (x => x.Value.point.x);
		int xMax = DictItemSelected.Max (x => x.Value.point.x);
		int yMin = DictItemSelected.Min (x => x.Value.point.y);
		SortGrid (xMin, xMax, yMin);
	}

	/// <summary>
	/// Checks the space.
	/// </summary>
	/// <returns><c>true</c>, if space was checked, <c>false</c> otherwise.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="z">Z coordinate.</param>
	bool CheckSpace (int x, int y, int z)
	{
		// False only for one contiguous run that starts at row 0 (y_min + y_max equals count - 1
		// only then), which SortGrid shifts down by count rows. Any other column is true and takes
		// SwapColumn, which lifts its lowest emptied tile to the top once per pass. For y_min 2,
		// y_max 4 and count 3, 2+4 is not 3-1, so it is true.
		return x + y != z - 1;
	}

	/// <summary>
	/// Swaps the tile at y_min upward through every row above it, so it ends in the top row and
	/// each tile above drops one row.
	/// </summary>
	void SwapColumn (int pos_x, int y_min)
	{
		for (int j = y_min; j < Data.tileHeight - 1; j++) {
			cls_fruit_item a = DictItemEnable [new TilePoint (pos_x, j)];
			cls_fruit_item b = DictItemEnable [new TilePoint (pos_x, j + 1)];
			MovePosition (a, b);
		}
	}

	/// <summary>
	/// Collapses each touched column downward, from yMin up to the top, then packs the columns and
	/// checks for the end of the round.
	/// </summary>
	void SortGrid (int xMin, int xMax, int yMin)
	{
		// The group is orthogonally connected, so every column from xMin to xMax holds at least
		// one selected tile, and Min and Max below have input; SwapColumn and MovePosition here
		// never move a tile to another column.
		for (int i = xMin; i <= xMax; i++) {
			// Runs tileHeight - yMin passes per column, and each pass moves emptied tiles by one
			// step. j itself is read only in the else branch.
			for (int j = yMin; j < Data.tileHeight; j++) {
				// Re-evaluated each pass, because MovePosition has changed the points of the
				// emptied tiles since the previous pass.
				IEnumerable<cls_fruit_item> xList = DictItemSelected.Values.Where (x => x.point.x == i && x.cell.cellType == Data.TileTypes.Empty);
				int y_min = xList.Min (x => x.point.y);
				int y_max = xList.Max (x => x.point.y);
				int count = xList.Count ();
				if (CheckSpace (y_min, y_max, count)) {
					SwapColumn (i, y_min);
				} else {
					if (j + count < Data.tileHeight) {
						cls_fruit_item a = DictItemEnable [new TilePoint (i, j)];
						cls_fruit_item b = DictItemEnable [new TilePoint (i, j + count)];
						MovePosition (a, b);
					}
				}
			}
		}
		SortRow ();
	}

	/// <summary>
	/// Finds columns whose bottom tile is empty and slides each toward the right edge row by row,
	/// closing gaps between columns. It then decides whether the round is over.
	/// </summary>
	void SortRow ()
	{
		// Descending order matters: moving a column right shifts only the columns to its right, so
		// the smaller indices still waiting in the list stay valid.
		List<int> list = DictItemEnable.Values.Where (x => x.point.y == 0 && x.cell.IsEmpty).OrderByDescending (x => x.point.x).Select (x => x.point.x).ToList ();
		for (int i = 0; i < list.Count; i++) {
			for (int j = 0; j < Data.tileHeight; j++) {
				for (int x = list [i]; x < Data.tileWidth; x++) {
					if (x + 1 < Data.tileWidth) {
						cls_fruit_item _item_left = DictItemEnable [new TilePoint (x, j)];
						cls_fruit_item _item_right = DictItemEnable [new TilePoint (x + 1, j)];
						// The empty tile at x is swapped rightward past any non-empty tile; two
						// empty tiles share a type and are left in place.
						if (_item_left.cell.cellType != _item_right.cell.cellType)
							MovePosition (_item_left, _item_right);
					}
				}
			}
		}
		DictItemSelected.Clear ();
		// Zero tiles left means the board was cleared and the bonus is scored on 0 leftovers.
		int Count_IsEmpty = DictItemEnable.Values.Where (x => x.cell.IsEmpty).Count ();
		int _count_not_empty = Data.tileWidth * Data.tileHeight - Count_IsEmpty;
		if (_count_not_empty == 0) {
			ScoreBonus (0);
			print ("next level");
		} else {
			var ItemNotEmpty = DictItemEnable.Values.Where (x => !x.cell.IsEmpty);
			var list_item = ItemNotEmpty.ToDictionary (x => x.point, x => x);
			bool _checkEndGame = true;
			int Count_LeftItems = ItemNotEmpty.Count ();
			// A single remaining tile has no partner, so the round ends.
			if (Count_LeftItems == 1) {
				_checkEndGame = true;
			} else {
				// Every remaining tile's four neighbours are compared; one same-type pair is a move.
				_checkEndGame = ItemNotEmpty.All (x => CheckEndGame (x, list_item, Data.tileWidth - 1, Data.tileHeight - 1));
			}
			// At round end, the leftover tiles are emptied and their count goes to ScoreBonus.
			if (_checkEndGame) {
				for (int j = 0; j < list_item.Values.ToList ().Count; j++) {
					var _transform = list_item.Values.ToList () [j].transform;
					_transform.GetChild (0).gameObject.SetActive (false);
					list_item.Values.ToList () [j].cell.cellType = Data.TileTypes.Empty;
					Instantiate (_effect_destroy, _transform.position, Quaternion.identity);
				}
				ScoreBonus (Count_LeftItems);
			}
		}
		_isDoing = false;
	}

	/// <summary>
	/// Returns false as soon as any of a's four neighbours in list_fruit_item shares its type. Only
	/// non-empty tiles are in that map, so empty cells never count; xmax and ymax are inclusive
	/// bounds.
	/// </summary>
	bool CheckEndGame (cls_fruit_item a, Dictionary<TilePoint, cls_fruit_item> list_fruit_item, int xmax, int ymax)
	{
		if (a.point.x + 1 <= xmax && list_fruit_item.ContainsKey (new TilePoint (a.point.x + 1, a.point.y))) {
			cls_fruit_item b = list_fruit_item [new TilePoint (a.point.x + 1, a.point.y)];
			if (b.cell.cellType == a.cell.cellType) {
				return false;
			}
		}
		if (a.point.x - 1 >= 0 && list_fruit_item.ContainsKey (new TilePoint (a.point.x - 1, a.point.y))) {
			cls_fruit_item b = list_fruit_item [new TilePoint (a.point.x - 1, a.point.y)];
			if (b.cell.cellType == a.cell.cellType) {
				return false;
			}
		}
		if (a.point.y + 1 <= ymax && list_fruit_item.ContainsKey (new TilePoint (a.point.x, a.point.y + 1))) {
			cls_fruit_item b = list_fruit_item [new TilePoint (a.point.x, a.point.y + 1)];
			if (b.cell.cellType == a.cell.cellType) {
				return false;
			}
		}
		if (a.point.y - 1 >= 0 && list_fruit_item.ContainsKey (new TilePoint (a.point.x, a.point.y - 1))) {
			cls_fruit_item b = list_fruit_item [new TilePoint (a.point.x, a.point.y - 1)];
			if (b.cell.cellType == a.cell.cellType) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Selects the clicked tile and its same-type group. Groups of one are ignored; larger ones
	/// start clearing and show a praise effect by size.
	/// </summary>
	void OnClickAction (cls_fruit_item tile)
	{
		_tile_click = tile;
		_state_effect = -1;
		DictItemSelected.Clear ();
		DictItemSelected.Add (tile.point, tile);
		_count_list_item = Count_List_Item (tile);
		if (_count_list_item > 1) {
			_isDoing = true;
			StartCoroutine (Action_Item ());
			// Sizes 2 to 4 show no praise; 5 to 8 show good, 9 to 12 excellent with a cross
			// effect, and above 12 super with row and column lightning.
			if (_count_list_item >= 5 && _count_list_item <= 8) {
				Instantiate (_good);
			} else if (_count_list_item >= 9 && _count_list_item <= 12) {
				Instantiate (_excellent);
				_state_effect = 1;
			} else if (_count_list_item > 12) {
				Instantiate (_super);
				_state_effect = 0;
			}
			_effect_item (tile);
		}
	}

	/// <summary>
	/// Reads _state_effect set by OnClickAction: 0 spawns both lightning prefabs, 1 spawns the
	/// column effect twice, the second turned 90° to form a cross. It then resets the value.
	/// </summary>
	void _effect_item (cls_fruit_item _item)
	{
		switch (_state_effect) {
		case 0:
			Instantiate (_lighting_column, _item.transform.position, Quaternion.identity);
			Instantiate (_lighting_row, _item.transform.position, Quaternion.identity);
			break;
		case 1:
			Instantiate (_effect_column, _item.transform.position, Quaternion.identity);
			Instantiate (_effect_column, _item.transform.position, Quaternion.Euler (new Vector3 (0f, 0f, 90f)));
			break;
		default:
			break;
		}
		_state_effect = -1;
	}
	#endregion
	#endregion
	#region [====extends====]

	void SetupAudioSource (GameObject _item, int _sound_index)
	{
		// One AudioSource on the manager, made at the first cleared tile, plays every tile's sound
		// as a one-shot, so the sounds still overlap.
		if (!_audioSource)
			_audioSource = gameObject.AddComponent<AudioSource> ();
		_audioSource.clip = _sound_items [_sound_index];
		_audioSource.playOnAwake = false;
		_audioSource.PlayOneShot (_audioSource.clip);
	}

	void _DefaultPlayerPrefs ()
	{
		if (!PlayerPrefs.HasKey (Global._pp_high_score_hard)) {
			PlayerPrefs.SetInt (Global._pp_high_score_hard, 0);
		}
		if (!PlayerPrefs.HasKey (Global._pp_high_score_medium)) {
			PlayerPrefs.SetInt (Global._pp_high_score_medium, 0);
		}
	}

	void ScorePlus (int value, Vector3 pos, Data.TileTypes types)
	{
		// Keeps input blocked; only the end of SortRow clears _isDoing.
		_isDoing = true;
		int _value = value * _power;
		GameObject go = ManagerPool.Instance.AddPool (_go_score_plus, pos, Pool.ScorePlus);
		Color _color = Color.white;
		// Types without a case, including Empty, keep white.
		switch (types) {
		case Data.TileTypes.F1:
			_color = new Color (246 / 255f, 180 / 255f, 66 / 255f);
			break;
		case Data.TileTypes.F2:
			_color = new Color (3 / 255f, 177 / 255f, 6 / 255f);
			break;
		case Data.TileTypes.F3:
			_color = new Color (220 / 255f, 43 / 255f, 44 / 255f);
			break;
		case Data.TileTypes.F4:
			_color = new Color (222 / 255f, 31 / 255f, 232 / 255f);
			break;
		case Data.TileTypes.F6:
			_color = new Color (17 / 255f, 122 / 255f, 197 / 255f);
			break;
		default:
			break;
		}
		go.GetComponent<Text> ().color = _color;
		go.GetComponent<Text> ().text = string.Format ("+{0}", _value);
		// After 0.5 s the popup flies to the score display for 1 s, and only then is its value
		// added to the score and the popup hidden.
		LeanTween.moveLocal (go, go_scores.transform.localPosition, 1F).setDelay (0.5f).setOnComplete (() => {
			ControlGUI.Instance.SetScore (_value);
			go.SetActive (false);
		});
	}

	/// <summary>
	/// Shows the end-of-round bonus popup, growing from zero to double size over 2 s.
	/// </summary>
	void ScoreBonus (int value)
	{
		_isDoing = true;
		// The label shows cls_public._bonus(value), and that is what SetScore credits.
		int _value = cls_public._bonus (value);
		GameObject go = ManagerPool.Instance.AddPool (_go_bonus, Vector3.one * 0.3f, Pool.ScorePlus);
		go.GetComponent<Text> ().text = string.Format ("BONUS\n{0}", cls_public._bonus (value));
		go.transform.localScale = Vector3.zero;
		LeanTween.scale (go, Vector3.one * 2, 2f).setOnComplete (() => {
			ControlGUI.Instance.SetScore (_value);
			// Every round ends here: reaching the target moves to the next level, anything less is
			// game over.
			if (ControlGUI.Instance.score >= ControlGUI.Instance.target) {
				ChangeState (StateGame.NextLevel);
			} else {
				ChangeState (StateGame.GameOver);
			}
		});
	}
	#endregion
	private struct _plus_item
	{
		public Transform _transform;
		public int _score;
	}

	/// <summary>
	/// Sets timeScale to 0 and hides the pause panel first, so only Play resumes time. NextLevel
	/// and GameOver save progress with a success flag and load their scene.
	/// </summary>
	internal void ChangeState (StateGame pr_state)
	{
		stategame = pr_state;
		go_pause.SetActive (false);
		Time.timeScale = 0;
		switch (stategame) {
		case StateGame.Play:
			Time.timeScale = 1;
			break;
		case StateGame.Pause:
			go_pause.SetActive (true);
			break;
		case StateGame.NextLevel:
			ControlGUI.Instance.SaveData (true);
			Application.LoadLevel (cls_public._sc_level_up);
			break;
		case StateGame.GameOver:
			ControlGUI.Instance.SaveData (false);
			Application.LoadLevel (cls_public._sc_game_over);
			break;
		default:
			break;
		}
	}
}

#region [====class column====]

/// <summary>
/// Board dimensions shared by GameManager; tileWidth × tileHeight = 130 cells.
/// </summary>
public class Data
{
	public const int tileWidth = 10;

	public const int tileHeight = 13;
	// the different kinds of tile the game uses
	public  enum TileTypes
	{
		/// <summary>
		/// Empty is 0, so a new Cell starts empty until a type is assigned; F1 to F6 are 1 to 5,
		/// matching mat_fruits indices 0 to 4.
		/// </summary>
		Empty,
		F1,
		F2,
		F3,
		F4,
		F6,
		Length
	}
}

/// <summary>
/// Holds one grid position's tile type; the same instance travels with its tile.
/// </summary>
public class Cell
{
	public Data.TileTypes cellType;

	#region [====properties====]

	public bool IsEmpty {
		get {
			return cellType == Data.TileTypes.Empty;
		}
	}
	#endregion
}
#endregion
