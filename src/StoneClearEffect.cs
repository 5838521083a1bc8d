/*
 * Plays a stone explosion sound whenever the object is enabled, then hands it back to the pool one
 * second later.
 */
using UnityEngine;

public class StoneClearEffect : MonoBehaviour
{
    AudioSource AS;

    public StoneClearEffect()
    {
    }

    private void Awake()
    {
        AS = base.GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        if (AS == null)
        {
            AS = base.GetComponent<AudioSource>();
        }

        if (SoundManager.instance != null && AS != null)
        {
            SoundManager.instance.PlaySoundSelf(AS, AudioClipType.STONE_EXPLOSION, 0.1f);
        }

        // Clear is invoked by name, so renaming that method would silently stop the delayed
        // return.
        base.Invoke("Clear", 1f);
    }

    public void Clear()
    {
        PoolManager.Clear(this);
    }
}
