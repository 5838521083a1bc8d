/*
 * Draws one level node on the map: its number, up to three stars, a boss icon on every fourth
 * level, and a sprite and line colour for passed, current or locked. That state comes from
 * comparing the level with dataSave.levelMax. OnEnable sets the state and, in play mode, loads the
 * stage's stars; Start sets the boss flag. CreateLine links the node to a target with a
 * LineRenderer, and UpdateLineOffset scrolls the shared line material. Clicking a passed or
 * current level, or any level when isUnlockAll is set, stores the level in GameManager and opens
 * the level popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class LevelButton : MonoBehaviour {

    public int level;
    public TextMesh text;
    public SpriteRenderer iBossRender;
    public SpriteRenderer render;
    public GameObject starGroup;
    public List<SpriteRenderer> listStars;
    public bool isBossLevel;
    public LevelPassType passType;

    /// <summary>
    /// Line colour used when this level is locked.
    /// </summary>
    private Color lineLockColor = new Color(0, 1, 0.42f);
    private Color iBossRenderLockColor = new Color(0.6f, 0.6f, 0.6f, 1);

    private int _starValue;
    public int starValue
    {
        get { return _starValue; }
        set
        {
            // Values above 3 are ignored and keep the old count; other values redraw the stars at
            // once.
            if (value <= 3)
            {
                _starValue = value;
                InitStar();
            }
        }
    }

    private void InitStar()
    {
        // Shows the first starValue stars and hides the rest; listStars needs at least three
        // entries.
        for (int i = 0; i < 3; i++)
        {
            if (i < starValue)
            {
                listStars[i].gameObject.SetActive(true);
                continue;
            }
            else
            {
                listStars[i].gameObject.SetActive(false);
            }
        }
        // Shifts the star group by the count: 1 star moves it 0.3 right, 2 stars 0.15, and 0 or 3
        // leave it at the origin.
        switch (starValue)
        {
            case 0:
                starGroup.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 1:
                starGroup.transform.localPosition = new Vector3(0.3f, 0, 0);
                break;
            case 2:
                starGroup.transform.localPosition = new Vector3(0.15f, 0, 0);
                break;
            case 3:
                starGroup.transform.localPosition = new Vector3(0, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Runs in the editor when a field changes; the text check skips work until references are
    /// assigned.
    /// </summary>
    void OnValidate()
    {
        if (text != null)
        {
            text.text = level.ToString();
            gameObject.name = "Level_" + level;
            starValue = _starValue;
            InitStar();
        }
    }

    // Use this for initialization
    void Start()
    {
        text.text = level.ToString();
        // Every fourth level is a boss level: 4, 8 and 12 are, 5 is not.
        if (level % 4 == 0)
        {
            isBossLevel = true;
            iBossRender.gameObject.SetActive(true);
        }
        else
        {
            isBossLevel = false;
            iBossRender.gameObject.SetActive(false);
        }
    }

    private float lineOffset;
    private Vector2 _lineOffsetVector;
    /// <summary>
    /// Adds frame time to this button's offset and wraps it to 0 once it reaches 1, so it must be
    /// called each frame to animate. The material is shared through GameDefine, so every line using
    /// it shows the last offset written.
    /// </summary>
    public void UpdateLineOffset()
    {
        if (line != null)
        {
            if (lineOffset < 1)
            {
                lineOffset += Time.deltaTime;
                _lineOffsetVector.Set(lineOffset, 0);
                GameDefine.instance.levelLineMaterial.SetTextureOffset(
                    "_MainTex",
                    _lineOffsetVector
                    );
            }
            else
            {
                lineOffset = 0;
            }
        }
    }

    void OnEnable()
    {
        /* set color and sprite */
        if (GameDefine.instance != null)
        {
            // With levelMax 5, level 3 is passed, level 5 current, and level 7 locked with its
            // number hidden; sprite indices are 1, 2 and 0.
            if (level < GameManager.dataSave.levelMax.GetValue()) // passed
            {
                SetLineColor(Color.white);
                render.sprite = GameDefine.instance.listMapLevelButtonSprite[1];
                passType = LevelPassType.PASSED;
                text.gameObject.SetActive(true);
            }
            else if (level == GameManager.dataSave.levelMax.GetValue()) // current
            {
                SetLineColor(Color.white);
                render.sprite = GameDefine.instance.listMapLevelButtonSprite[2];
                passType = LevelPassType.CURRENT;
                text.gameObject.SetActive(true);
            }
            else // lock
            {
                SetLineColor(lineLockColor);
                render.sprite = GameDefine.instance.listMapLevelButtonSprite[0];
                passType = LevelPassType.LOCK;
                text.gameObject.SetActive(false);
            }
            // The boss icon colour is set only while GameDefine exists, which is the same
            // condition under which passType is computed. The first enable runs before Start sets
            // isBossLevel, so the rule is read from the level itself.
            if (level % 4 == 0)
            {
                if(passType == LevelPassType.LOCK)
                {
                    iBossRender.color = iBossRenderLockColor;
                }
                else
                {
                    iBossRender.color = new Color(1, 1, 1, 1);
                }
            }
        }

        // Stars come from save data only in play mode; in the editor the serialized value stays.
        if (Application.isPlaying)
        {
            if (GameManager.dataSave != null)
            {
                // listStage is indexed by the level number itself.
                starValue = GameManager.dataSave.listStage[level].star.GetValue();
                InitStar();
            }
        }
    }

    /// <summary>
    /// Does nothing until CreateLine has added a line.
    /// </summary>
    void SetLineColor(Color col)
    {
        if (line != null)
        {
            line.startColor = col;
            line.endColor = col;
        }
    }
    LineRenderer line;
    public void CreateLine(LevelButton target)
    {
        // Endpoints are world positions taken at call time, so the line does not follow later
        // moves.
        line = gameObject.AddComponent<LineRenderer>();
        line.SetPosition(0, transform.position);
        line.SetPosition(1, target.transform.position);
        line.startWidth = 0.25f;
        line.endWidth = 0.25f;
        line.startColor = Color.white;
        line.endColor = Color.white;
        line.material = GameDefine.instance.levelLineMaterial;
        line.textureMode = LineTextureMode.Tile;
        // Draws the line before renderers with a higher sorting order on the same layer.
        line.sortingOrder = -2;
        // Repeats OnEnable's colour rule so a line created after enable gets the right colour.
        if (level < GameManager.dataSave.levelMax.GetValue()) // passed
        {
            SetLineColor(Color.white);
        }
        else if (level == GameManager.dataSave.levelMax.GetValue()) // current
        {
            SetLineColor(Color.white);
        }
        else // lock
        {
            SetLineColor(lineLockColor);
        }
    }

    // 按钮事件
    public void OnClick()
    {
        if (Input.touchCount > 0)
        {
            // Returns when the first touch is over an EventSystem object, so that touch does not
            // also pick the level.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }
        // chirp sound
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        // actions
        // The current level and passed levels open the popup, and locked levels do nothing.
        // When isUnlockAll is set, every level opens the popup.
        if (GameManager.isUnlockAll || level <= GameManager.dataSave.levelMax.GetValue())
        {
            GameManager.currentLevel = level;
            GameManager.isBossLevel = isBossLevel;
            PopupManager.instance.ShowPopup(PopupName.POPUP_LEVEL, 0.7f);
        }
    }
}
