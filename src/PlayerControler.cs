/*
 * Moves the player ship toward the pointer while the button is held, clamped inside four boundary
 * transforms, and swaps sprites by horizontal direction. Awake publishes the static instance;
 * other scripts read status, id and ScorePlayer and toggle isPlay to freeze movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class PlayerControler : MonoBehaviour {
	public static PlayerControler Ins;
	public int ScorePlayer;
	public float speedPlayer = 30f;
    public int status = 1;
	public Transform top;
	public Transform bottom;
	public Transform left;
	public Transform right;
	public bool isPlay;
	public int id;
	private float sizeWidth;
	private float sizeHeight;
	private Vector3 _oldPosPlay;
	private Vector3 _nowPosPlay;
    void Awake()
    {
        Ins = this;
    }
	void Start () {
        isPlay = true;
		// statusDan has no default here, so a fresh game reads 0 until a restart or a return to
		// the map writes 1.
		status = PlayerPrefs.GetInt("statusDan");
		// Only ids 0, 1 and 2 are copied; any other saved value leaves id at its inspector value.
		if (PlayerPrefs.GetInt ("idDan", 2) == 0) {
			id = 0;
		} else if (PlayerPrefs.GetInt ("idDan", 2) == 1) {
			id = 1;
		} else if (PlayerPrefs.GetInt ("idDan", 2) == 2) {
			id = 2;
		}
		// Half of each size is used below so the whole sprite, not just its centre, stays inside
		// the bounds.
		sizeWidth = gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		sizeHeight = gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y;

		_oldPosPlay = transform.position;
	}
	void Update () {
		DichuyenPlay ();
	}
	void  DichuyenPlay(){
		if (isPlay) {

            // Presses on UI elements are ignored, so tapping a button does not also move the ship.
            if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject(0))
            {
                _nowPosPlay = this.transform.position;
                var worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                worldPosition.z = 0;
                if (worldPosition.x < left.position.x + sizeWidth / 2)
                {
                    worldPosition.x = left.position.x + sizeWidth / 2;
                }
                if (worldPosition.x > right.position.x - sizeWidth / 2)
                {
                    worldPosition.x = right.position.x - sizeWidth / 2;
                }
                // Extra margins of 0.7 at the top and 0.8 at the bottom keep the ship away from
                // those edges.
                if (worldPosition.y > top.position.y - sizeHeight / 2 - 0.7f)
                {
                    worldPosition.y = top.position.y - sizeHeight / 2 - 0.7f;
                }
                if (worldPosition.y < bottom.position.y + sizeHeight / 2 + 0.8f)
                {
                    worldPosition.y = bottom.position.y + sizeHeight / 2 + 0.8f;
                }
                // The factor uses the fixed step, so it is the same every frame: 30 × 0.02 = 0.6
                // with the default step, closing 60% of the gap each frame.
                transform.position = Vector2.Lerp(transform.position, worldPosition, (speedPlayer * Time.fixedDeltaTime));
                //--   Doi hinh dang player va doi trai phai cua nhan vat
                if (_nowPosPlay.x - _oldPosPlay.x > 0)
                {
                    GetComponent<SpriteRenderer>().sprite = Resources.Load("rightPlayer", typeof(Sprite)) as Sprite;
                    _oldPosPlay = _nowPosPlay;
                }
                else if (_nowPosPlay.x - _oldPosPlay.x < 0)
                {
                    GetComponent<SpriteRenderer>().sprite = Resources.Load("leftPlayer", typeof(Sprite)) as Sprite;
                    _oldPosPlay = _nowPosPlay;
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                GetComponent<SpriteRenderer>().sprite = Resources.Load("player", typeof(Sprite)) as Sprite;
            }
        }
	}
}
