/*
 * Plays a pooled death effect. On enable it plays the enemy-die sound and steps through
 * listSprites every 0.1 second, sinking meanwhile. When the sprites are done, it returns itself to
 * PoolManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyClearEffect : MonoBehaviour
{
    public AudioSource AS_DIE;
    private SpriteRenderer render;
    public List<Sprite> listSprites;
    /// <summary>
    /// One cached wait is reused for every step of the animation.
    /// </summary>
    private WaitForSeconds wfs = new WaitForSeconds(0.1f);
    private void Awake()
    {
        render = GetComponent<SpriteRenderer>();
    }
    void OnEnable()
    {
        if (AS_DIE == null)
        {
            AS_DIE = GetComponent<AudioSource>();
        }
        if (AS_DIE != null)
            SoundManager.instance.PlaySoundSelf(AS_DIE, AudioClipType.ENEMY_DIE, 0.2f);
        StartCoroutine(ClearCrt());
    }

    void Update()
    {
        if (gameObject.activeInHierarchy == true)
        {
            // Sinks at 2 units per second only while below y 19; above that it stays put.
            if (transform.position.y < 19)
            {
                transform.position += new Vector3(0, -Time.deltaTime * 2, 0);
            }
        }
    }
    void OnDisable()
    {
    }
    public void Clear()
    {
        PoolManager.Clear(this);
    }
    /// <summary>
    /// With N sprites the effect lasts N times 0.1 second, so 8 sprites give 0.8 second; a call to
    /// Clear can end it earlier.
    /// </summary>
    IEnumerator ClearCrt()
    {
        for (int i = 0; i < listSprites.Count; i++)
        {
            render.sprite = listSprites[i];
            yield return wfs;
        }
        PoolManager.Clear(this);
    }
}
