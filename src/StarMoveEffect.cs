/*
 * Pooled falling star: each enable gives it a random speed and vertical stretch, and Update moves
 * it down every frame and returns it to the pool once it passes below y -6.
 */
using UnityEngine;

public class StarMoveEffect : MonoBehaviour
{
    Vector3 moveDelta = new Vector3(0, 0, 0);
    public float speedY;
    Transform mTransform;
    float yScale = 1;

    void Awake()
    {
        mTransform = transform;
    }

    void OnEnable()
    {
        speedY = Random.Range(8f, 12f);
        yScale = Random.Range(0.5f, 1f);
        if(mTransform != null)
        {
            mTransform.localScale = new Vector3(1, yScale, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Shorter stars fall slower because yScale also scales the speed: 10 × 0.5 gives 5 units
        // per second.
        moveDelta.Set(0, -speedY * Time.deltaTime * yScale, 0);
        mTransform.position = mTransform.position + moveDelta;

        if (mTransform.position.y < -6)
        {
            PoolManager.Clear(this);
        }
    }
}
