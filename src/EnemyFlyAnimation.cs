/*
 * Switches an enemy's visible skin. Each listEnemySkin entry holds up to six renderer parts, and
 * setting skinID hides the parts of the current entry and shows those of the new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyFlyAnimation : MonoBehaviour
{
    [System.Serializable]
    public struct EnemySkinStruct
    {
        public SpriteRenderer canhTrai;
        public SpriteRenderer canhPhai;
        public SpriteRenderer canhTraiSau;
        public SpriteRenderer canhPhaiSau;
        public SpriteRenderer duoi;
        public SpriteRenderer than;
    }

    public List<EnemySkinStruct> listEnemySkin;

    /// <summary>
    /// Starts at 0, so the first assignment hides the parts of entry 0 before showing the new ones.
    /// Both the old and new indexes must lie within listEnemySkin.
    /// </summary>
    private int _skinID = 0;
    public int skinID
    {
        set
        {
            ChangeSkin(_skinID, value);
            // The stored index changes only after ChangeSkin has hidden the old parts, so the next
            // change hides the right entry.
            _skinID = value;
        }
        get
        {
            return _skinID;
        }
    }
    /// <summary>
    /// Hiding runs before showing, so passing the same index as old and new leaves that skin shown.
    /// Null parts are skipped in both passes.
    /// </summary>
    public void ChangeSkin(int oldSkinId, int newSkinID)
    {
        #region Turn Off old skin ID
        EnemySkinStruct oldSkin = listEnemySkin[oldSkinId];
        if (oldSkin.canhTrai != null)
        {
            oldSkin.canhTrai.gameObject.SetActive(false);
        }
        if (oldSkin.canhPhai != null)
        {
            oldSkin.canhPhai.gameObject.SetActive(false);
        }
        if (oldSkin.canhTraiSau != null)
        {
            oldSkin.canhTraiSau.gameObject.SetActive(false);
        }
        if (oldSkin.canhPhaiSau != null)
        {
            oldSkin.canhPhaiSau.gameObject.SetActive(false);
        }
        if (oldSkin.duoi != null)
        {
            oldSkin.duoi.gameObject.SetActive(false);
        }
        if (oldSkin.than != null)
        {
            oldSkin.than.gameObject.SetActive(false);
        }
        #endregion
        #region Turn On new skin ID
        EnemySkinStruct newSkin = listEnemySkin[newSkinID];
        if (newSkin.canhTrai != null)
        {
            newSkin.canhTrai.gameObject.SetActive(true);
        }
        if (newSkin.canhPhai != null)
        {
            newSkin.canhPhai.gameObject.SetActive(true);
        }
        if (newSkin.canhTraiSau != null)
        {
            newSkin.canhTraiSau.gameObject.SetActive(true);
        }
        if (newSkin.canhPhaiSau != null)
        {
            newSkin.canhPhaiSau.gameObject.SetActive(true);
        }
        if (newSkin.duoi != null)
        {
            newSkin.duoi.gameObject.SetActive(true);
        }
        if (newSkin.than != null)
        {
            newSkin.than.gameObject.SetActive(true);
        }
        #endregion
    }

}
